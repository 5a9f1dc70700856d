/*
 * Shows the batch dimension options dialog, filled from saved user settings through
 * BatchDimOption. On confirmation it turns the control values into a new BatchDimOption, publishes
 * it as DimOrdinateBlock.BatchDefaultOpt and writes it back to the settings. The offset box is
 * checked in its Leave handler, and the confirm handler moves focus to itself first so that this
 * check runs before the value is parsed again. BatchDimOption holds the five option values plus an
 * entity-type selection filter that Commit rebuilds from the three type flags; both its
 * constructor and the form call Commit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using DallaRel.Properties;


namespace DallaRel
{
    /// <summary>
    /// 用于批量作标注的对话框，显示选项参数
    /// 确定：批量作标注
    /// 取消：关闭对话框
    /// </summary>
    public partial class BatchDimOptForm : Form
    {
        public BatchDimOptForm()
        {
            // The controls must exist before SetControl assigns their values; the option object
            // built here reads the saved settings in its constructor.
            InitializeComponent();
            
            //初始化控件内容
            SetControl(new BatchDimOption());

            //设置本进程所有Form窗口的默认字体
            this.Font=Tools.GetFont(); 
        }
        /// <summary>
        /// 设置子窗体上控件的值
        /// </summary>
        /// <param name="opt"></param>
        private void SetControl(BatchDimOption opt)
        {
            //读取默认配置
            this.CKB_DimBlkRef.Checked = opt.DimBlkRef;
            this.CKB_DimCircle.Checked = opt.DimCircle;
            this.CKB_DimPolyline.Checked = opt.DimPolyline;
            this.TB_Offset.Text = opt.Offset.ToString();
            // SelectedItem is matched by value against the four bound strings, so a saved Position
            // equal to none of them does not become the selection.
            this.CB_Position.DataSource = opt.GetPositionsList();
            this.CB_Position.SelectedItem = opt.Position;
            
        }

        /// <summary>
        /// “取消”按钮响应
        /// </summary>
        private void BT_CancelBatch_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc ends up here too and a modal caller sees Cancel.
            this.Close();
        }

        /// <summary>
        /// 确定按钮响应，按照对话框所给的值生成批量标注命令
        /// </summary>
        private void BT_ConfirmBatch_Click(object sender, EventArgs e)
        {
            // Reached by a click or by Enter, since this button is the AcceptButton. A non-numeric
            // offset makes double.Parse throw and the catch drops it silently, and an offset of
            // zero or below skips the body; in both cases the Leave handler has already warned, so
            // the dialog stays open.
            try
            {
                //将焦点从textbox移到按钮上，这样textbox就会先触发leave事件确认输入的偏移值是否合法 
                this.BT_ConfirmBatch.Focus();
                //偏移值<=0的情况在textbox的leave事件里作了处理
                if (double.Parse(this.TB_Offset.Text) > 0)
                {
                    // At least one entity type must be chosen, so the filter that Commit builds on
                    // this path always holds at least one type entry.
                    if (!this.CKB_DimBlkRef.Checked && !this.CKB_DimCircle.Checked && !this.CKB_DimPolyline.Checked)
                    {
                        MessageBox.Show(DallaRelRes.IDS_CKB_DIM_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //按当前选项配置生成批量标注命令
                    DimOrdinateBlock.BatchDefaultOpt = GetControls();

                    // The static default is replaced first, then the same values are saved, and
                    // only then is OK set, so a caller that sees OK can read
                    // DimOrdinateBlock.BatchDefaultOpt.
                    DimOrdinateBlock.BatchDefaultOpt.SetLocalOption();
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception)
            {
                //DO NOTHING
            }
        }

        /// <summary>
        ///  获取子窗体上控件的值
        /// </summary>
        /// <returns> 返回当前选中的选项 </returns>
        private BatchDimOption GetControls()
        {
            // Offset is parsed again here. Position is the selected string itself, which
            // SetControl compares against when the dialog next opens.
            BatchDimOption opt = new BatchDimOption
            {
                DimBlkRef = this.CKB_DimBlkRef.Checked,
                DimCircle = this.CKB_DimCircle.Checked,
                DimPolyline = this.CKB_DimPolyline.Checked,
                Offset = double.Parse(this.TB_Offset.Text),
                Position = this.CB_Position.SelectedItem.ToString()
            };
            // The constructor runs before the initializer and its Commit used the saved flags, so
            // this second Commit is what makes typedValues follow the checkboxes.
            opt.Commit();
            return opt;
        }

        /// <summary>
        /// textbox失去焦点时触发，如果输入值<=0,用对话框提示用户，textbox重获焦点，默认全选内容，等待重新输入
        /// 如果点击的是取消按钮没有触发，如果textbox不改为只保留开关，就会出现即使点击取消也要提示输入错误的问题
        /// 如果textbox改为只保留开关，无论用鼠标还是键盘输入或复制，还要限制输入，就比较繁琐，所以只有放弃改为开关
        /// 如果是直接关闭窗口也不提示错误，直接关闭
        /// </summary>
        private void TB_Offset_Leave(object sender, EventArgs e)
        {
            //如果当前聚焦的是取消按钮，不提示用户没有合法输入
            if (this.BT_CancelBatch.ContainsFocus)
            {
                // Skipping the check while focus is on Cancel lets the dialog close with an
                // invalid offset and no warning box.
                return;
            }
            double temp = 0;
            try
            {
                temp = double.Parse(this.TB_Offset.Text);
            }
            catch(Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_OFFSET_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_Offset.Focus();
                this.TB_Offset.SelectAll();
                return;
            }
            // Writing the parsed value back normalizes the text, for example "007" becomes "7", so
            // GetControls parses the same text that was checked.
            this.TB_Offset.Text = temp.ToString();
            // Zero is rejected as well: 0 and -2 both give the warning, after which the box
            // regains focus and its text is selected for retyping.
            if (temp <= 0)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_OFFSET_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_Offset.Focus();
                this.TB_Offset.SelectAll();
            }
        }

        /// <summary>
        /// 帮助按钮响应
        /// </summary>
        private void BT_HelpBatch_Click(object sender, EventArgs e)
        {
            ZwSoft.ZwCAD.ApplicationServices.Application.InvokeHelp(null,"EXDIMORDINATE");
            this.BT_HelpBatch.Focus();
        }

        /// <summary>
        /// 选择alt+h后，按帮助按钮响应，到目前得知alt+h不能在设计函数参数时完成，因为此时KeyData无法Return到Win32
        /// </summary>
        private void BT_HelpBatch_KeyDown(object sender, KeyEventArgs e)
        {
            // The handler is attached only to the help button's KeyDown, so Alt+H opens help only
            // while that button has focus; it repeats the click handler's two steps.
            if (Keys.H == e.KeyCode && e.Alt)
            {
                ZwSoft.ZwCAD.ApplicationServices.Application.InvokeHelp(null, "EXDIMORDINATE");
                this.BT_HelpBatch.Focus();
            }
        }
    }

    /// <summary>
    /// 本类是批量标注命令的类，用作记录批量标注的选项
    /// </summary>
    class BatchDimOption
    {
        /// <summary>
        /// Each flag adds one entity type to the filter in SetTypedValues; changing a flag later
        /// leaves typedValues unchanged until Commit runs.
        /// </summary>
        public bool DimBlkRef { get; set; }
        public bool DimCircle { get; set; }
        public bool DimPolyline { get; set; }
        public double Offset { get; set; }
        /// <summary>
        /// Holds one of the strings returned by GetPositionsList, as chosen in the form.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Selection filter built by SetTypedValues and replaced by a new array on each Commit.
        /// </summary>
        public ZwSoft.ZwCAD.DatabaseServices.TypedValue[] typedValues { get; set; }

        /// <summary>
        /// 选中图块、圆或多段线时生成所需的过滤器
        /// </summary>
        private void SetTypedValues()
        {
            // Example: with DimBlkRef and DimPolyline set, the array has four entries, -4 "<or", 0
            // "INSERT", 0 "LWPOLYLINE", -4 "or>", so an entity of either type passes;
            // DxfCode.Start is group code 0, the entity type.
            List<ZwSoft.ZwCAD.DatabaseServices.TypedValue> tempList = new List<ZwSoft.ZwCAD.DatabaseServices.TypedValue>();
            tempList.Add(new ZwSoft.ZwCAD.DatabaseServices.TypedValue(-4, "<or"));

            if (DimBlkRef)
            {
                tempList.Add(new ZwSoft.ZwCAD.DatabaseServices.TypedValue((int)ZwSoft.ZwCAD.DatabaseServices.DxfCode.Start, "INSERT"));
            }
            if (DimCircle)
            {
                tempList.Add(new ZwSoft.ZwCAD.DatabaseServices.TypedValue((int)ZwSoft.ZwCAD.DatabaseServices.DxfCode.Start, "CIRCLE"));
            }
            if (DimPolyline)
            {
                tempList.Add(new ZwSoft.ZwCAD.DatabaseServices.TypedValue((int)ZwSoft.ZwCAD.DatabaseServices.DxfCode.Start, "LWPOLYLINE"));
            }

            tempList.Add(new ZwSoft.ZwCAD.DatabaseServices.TypedValue(-4, "or>"));
            typedValues = tempList.ToArray();
        }

        /// <summary>
        /// 供BatchDimOptForm窗体调用
        /// </summary>
        public void Commit()
        {
            // Call this after changing any of the three type flags, because the property setters
            // do not recompute typedValues.
            SetTypedValues();
        }

        /// <summary>
        ///  供BatchDimOptForm窗体调用，用于提供区域下拉菜单中选项的内部字符串
        /// </summary>
        /// <returns> 返回下拉菜单中选项的内部字符串构成的列表 </returns>
        public List<string> GetPositionsList()
        {
            // A new list on each call; SetControl binds it as the combo box items.
            return new List<string>()
            {
                DallaRelRes.IDS_POSLIST_LEFTTOP,
                DallaRelRes.IDS_POSLIST_RIGHTTOP,
                DallaRelRes.IDS_POSLIST_LEFTBOTTOM,
                DallaRelRes.IDS_POSLIST_RIGHTBOTTOM
            };
        }
        public BatchDimOption()
        {
            // Commit at the end makes typedValues match these saved flags, so a freshly built
            // option already carries a filter.
            DimBlkRef = Settings.Default.DimBlkRef;
            DimCircle = Settings.Default.DimCircle;
            DimPolyline = Settings.Default.DimPolyline;
            Offset = Settings.Default.Offset;
            Position = Settings.Default.Position;
            Commit();
        }

        /// <summary>
        /// 保存批量标注的配置
        /// </summary>
        public void SetLocalOption()
        {
            Settings.Default.DimBlkRef = DimBlkRef;
            Settings.Default.DimCircle = DimCircle;
            Settings.Default.DimPolyline = DimPolyline;
            Settings.Default.Offset = Offset;
            Settings.Default.Position = Position;
            // Save persists the five values, so the next constructor, and with it the next dialog,
            // starts from them.
            Settings.Default.Save();
        }
    }
}
