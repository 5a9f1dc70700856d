/*
 * Watches keyboard input with a Windows low-level keyboard hook, installed with thread id 0 so it
 * sees keys system-wide. Hook_Start installs it only when hHook is 0, so repeated calls keep a
 * single hook. When Escape is pressed down with no flags set, the callback sets
 * BlkRefGripOverrule.BNeedToRestore, removes the hook and clears
 * BlkRefGripOverrule.bHasKeyBoardHook. Every event is passed on through CallNextHookEx.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DallaRel
{
    public class KeyPressHook
    {
        public const int WH_KEYBOARD_LL = 13;

        public delegate int HookProc(int nCode, int wParam, nint lParam);

        static int hHook = 0;
        /// <summary>
        /// Kept in a static field so the garbage collector cannot reclaim the delegate while
        /// Windows still holds a pointer to it.
        /// </summary>
        static HookProc KeyBoardHookProcedure;

        /// <summary>
        /// Sequential layout lets PtrToStructure read the fields in the order Windows writes them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }

        [DllImport("user32.dll")]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, nint hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, nint lParam);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();

        [DllImport("kernel32.dll")]
        public static extern nint GetModuleHandle(string name);

        public static void Hook_Start()
        {
            if (hHook == 0)
            {
                KeyBoardHookProcedure = new HookProc(KeyBoardHookProc);

                hHook = SetWindowsHookEx(KeyPressHook.WH_KEYBOARD_LL, KeyBoardHookProcedure, GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
                // A failed install leaves hHook at 0, so Hook_Clear does nothing here and only the
                // message reports the failure.
                if (hHook == 0)
                {
                    Hook_Clear();
                    System.Windows.Forms.MessageBox.Show(Properties.DallaRelRes.IDS_ERROR_MSG_KEYBOARDHOOKFAILED);
                }
            }
        }

        // Hook卸载函数

        public static void Hook_Clear()
        {
            if (hHook != 0)
            {
                UnhookWindowsHookEx(hHook);
                hHook = 0;
            }
        }

        public static int KeyBoardHookProc(int nCode, int wParam, nint lParam)
        {
            // A negative code means the event must be passed on without being examined.
            if (nCode >= 0)
            {
                KeyBoardHookStruct struKeyBoardHookStruct;

                struKeyBoardHookStruct = (KeyBoardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardHookStruct));
                System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)struKeyBoardHookStruct.vkCode;

                if (key == System.Windows.Forms.Keys.Escape)
                {
                    // A flags value of 0 excludes key-up events, which carry the up flag, as well
                    // as injected and extended-key events, so one Escape press triggers this once.
                    if (struKeyBoardHookStruct.flags == 0)
                    {
                        BlkRefGripOverrule.BNeedToRestore = true;

                        // The hook removes itself from inside its own callback. hHook is 0
                        // afterwards, and that is the handle the final CallNextHookEx passes.
                        KeyPressHook.Hook_Clear();
                        BlkRefGripOverrule.bHasKeyBoardHook = false;
                    }
                }
            }

            return KeyPressHook.CallNextHookEx(hHook, nCode, wParam, lParam);
        }
    }
}
