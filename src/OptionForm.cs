/*
 * Edits the default ordinate-dimension options held in DimOrdinateBlock.DefaultOpt and previews
 * the chosen coordinate system by setting the editor's current UCS while the dialog is open. The
 * constructor fills the controls from DefaultOpt. The radio buttons, the base/angle fields and the
 * specify button all route through SetCS, which rebuilds the UCS from the controls. Text boxes
 * check and normalize their numbers on Leave. Confirm builds a new option object from the
 * controls, stores it back into DefaultOpt and saves it; Cancel hands the UCS back to
 * DefaultOpt.SetCS. The editor UCS is shared state that this dialog changes as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;

using DallaRel.Properties;

namespace DallaRel
{
    public partial class OptionForm : Form
    {
        /// <summary>
        /// Order matters here. Controls must exist before SetControls fills them. Checking a radio
        /// button inside SetControls already fires SetCS, but for UCS that call runs before the
        /// base and angle boxes are loaded and still reads the designer's "0" values. The explicit
        /// SetCS afterwards reapplies the coordinate system with the loaded numbers.
        /// </summary>
        public OptionForm()
        {
            InitializeComponent();
            SetControls(DimOrdinateBlock.DefaultOpt);
            SetCS();
            this.Font = Tools.GetFont();
        }

        private void BT_Confirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Moving focus to the button raises Leave on the box being edited, so that box's
                // check and normalization run before the values are read.
                this.BT_Confirm.Focus();
                // A non-positive text size or scale keeps the dialog open without saving.
                // Unparsable text throws here or in GetControls; the empty catch swallows it, so
                // the dialog also stays open in that case.
                if((double.Parse(this.TB_TextSize.Text) <= 0) || (double.Parse(this.TB_Scale.Text) <= 0))
                {
                    return;
                }
                DimOrdinateBlock.DefaultOpt = GetControls();
                DimOrdinateBlock.DefaultOpt.SetLocalOption();
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        private void BT_Cancel_Click(object sender, EventArgs e)
        {
            // Radio and specify actions may have changed the editor UCS live. DefaultOpt.SetCS is
            // called before closing without saving.
            DimOrdinateBlock.DefaultOpt.SetCS();
            this.Close();
        }

        /// <summary>
        /// Copies one option object into the controls. It is called only from the constructor,
        /// because the text-direction items are appended and a second call would duplicate them.
        /// </summary>
        private void SetControls(DimOrdinateOption Opt)
        {
            this.CB_TextStyle.Text = Opt.TextStyle;
            this.TB_TextSize.Text = Opt.TextSize.ToString();
            this.CB_TextDirection.Items.Add(DallaRelRes.IDS_OPTIONFORM_TEXTDIR_ALIGNWITHDIMOCSXAXIS);
            this.CB_TextDirection.Items.Add(DallaRelRes.IDS_OPTIONFORM_TEXTDIR_ALIGNWITHWCSXAXIS);
            // The enum value is used directly as the list index, so the two items must stay in
            // ETextDirection order: the first item is 0, the second is 1.
            this.CB_TextDirection.SelectedIndex = (int)Opt.TextDirection;
            this.CB_ArrowStyle.Text = Opt.ArrowStyle;
            this.TB_ArrowSize.Text = Opt.ArrowSize.ToString();
            this.CB_Precision.Text = Opt.Decimal.ToString();
            this.TB_Scale.Text = Opt.Scale.ToString();
            this.TB_SymbolX.Text = Opt.SymbolX;
            this.TB_SymbolY.Text = Opt.SymbolY;
            this.CKB_Exchange.Checked = Opt.Exchange;

            // Binding a DataSource replaces the items, so the Text assignments above are
            // overridden by the selections made below. The Name property serves as both the shown
            // text and the value.
            this.CB_TextStyle.DataSource = Opt.GetTextStyleList();
            this.CB_TextStyle.DisplayMember = "Name";
            this.CB_TextStyle.ValueMember = "Name";
            // Maps the stored name to the record's own spelling, because SelectedValue needs an
            // exact match; for example "standard" becomes "Standard". With no match, the first
            // style is selected instead.
            string styleName = GetTextStyle(Opt.GetTextStyleList(), Opt.TextStyle);
            if (string.IsNullOrEmpty(styleName))
                this.CB_TextStyle.SelectedIndex = 0;
            else
                this.CB_TextStyle.SelectedValue = styleName;

            // DrawItem paints image number e.Index for item number e.Index, so this list's order
            // has to line up with the image list's 20 entries.
            this.CB_ArrowStyle.DataSource = Opt.GetArrowStyleList();
            this.CB_ArrowStyle.DisplayMember = "LocalName";
            this.CB_ArrowStyle.ValueMember = "ArrowName";
            this.CB_ArrowStyle.SelectedValue = Opt.ArrowStyle;

            this.CB_Precision.DataSource = Opt.GetPrecisionList();
            this.CB_Precision.DisplayMember = "Precision";
            this.CB_Precision.ValueMember = "Decimal";
            this.CB_Precision.SelectedValue = Opt.Decimal;

            // If the stored CS matches none of the three values, no button is checked and the
            // base/angle controls stay disabled.
            if (Opt.CS == DimOrdinateOption.CoordinateSystem.CurCS)
                this.RB_CurCS.Checked = true;
            else if (Opt.CS == DimOrdinateOption.CoordinateSystem.WCS)
                this.RB_WCS.Checked = true;
            else if (Opt.CS == DimOrdinateOption.CoordinateSystem.UCS)
                this.RB_UCS.Checked = true;

            this.TB_BaseX.Text = Opt.BaseX.ToString();
            this.TB_BaseY.Text = Opt.BaseY.ToString();
            this.TB_RotateAngle.Text = Opt.RotateAngle.ToString();
            this.CKB_Negate.Checked = Opt.Negate;
        }

        /// <summary>
        /// Returns the list record's own name for the first case-insensitive match. It returns ""
        /// when the list or name is null, when nothing matches, or when an exception occurs. Null
        /// items and items with null names are skipped.
        /// </summary>
        string GetTextStyle(List<TextStyleTableRecord> list, string name)
        {
            string styleName = "";
            try
            {
                if (list == null || name == null)
                {
                    return styleName;
                }

                foreach (TextStyleTableRecord item in list)
                {
                    if (null != item && null != item.Name &&
                        0 == String.Compare(name, item.Name, true))
                    {
                        styleName = item.Name;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                return styleName;
            }
            return styleName;
        }

        /// <summary>
        /// Builds a fresh option object from the controls. Any unparsable number throws to the
        /// caller; Confirm catches it. The base and angle values are read even when UCS is not
        /// selected. If no radio button is checked, CS keeps the new object's default value. Commit
        /// is called before the object is handed back.
        /// </summary>
        private DimOrdinateOption GetControls()
        {
            DimOrdinateOption opt = new DimOrdinateOption();
            opt.TextStyle = this.CB_TextStyle.Text;
            opt.TextSize = double.Parse(this.TB_TextSize.Text);
            opt.TextDirection = (DimOrdinateOption.ETextDirection)CB_TextDirection.SelectedIndex;
            opt.ArrowStyle = this.CB_ArrowStyle.SelectedValue.ToString();
            opt.ArrowSize = double.Parse(this.TB_ArrowSize.Text);
            // The precision value is taken from the bound "Decimal" member as text and parsed back
            // into a uint.
            opt.Decimal = uint.Parse(this.CB_Precision.SelectedValue.ToString());
            opt.Scale = double.Parse(this.TB_Scale.Text);
            opt.SymbolX = this.TB_SymbolX.Text;
            opt.SymbolY = this.TB_SymbolY.Text;
            opt.Exchange = this.CKB_Exchange.Checked;

            if (RB_CurCS.Checked)
                opt.CS = DimOrdinateOption.CoordinateSystem.CurCS;
            else if (RB_WCS.Checked)
                opt.CS = DimOrdinateOption.CoordinateSystem.WCS;
            else if (RB_UCS.Checked)
                opt.CS = DimOrdinateOption.CoordinateSystem.UCS;

            opt.BaseX = double.Parse(this.TB_BaseX.Text);
            opt.BaseY = double.Parse(this.TB_BaseY.Text);
            opt.RotateAngle = double.Parse(this.TB_RotateAngle.Text);
            opt.Negate = this.CKB_Negate.Checked;

            opt.Commit();

            return opt;
        }

        /// <summary>
        /// The dialog is hidden so the user can pick in the drawing. SetCS afterwards rebuilds the
        /// UCS from the text boxes, so if a prompt was cancelled partway, the preview still matches
        /// whatever the boxes now hold.
        /// </summary>
        private void BT_SpecifyCS_Click(object sender, EventArgs e)
        {
            this.Hide();
            GetBasePointAndAngle();
            this.SetCS();
            this.Show();
        }

        /// <summary>
        /// Lets the user pick a base point, an angle, and whether to flip Y. Each answer is written
        /// into the controls as soon as it is obtained. Cancelling at any prompt returns early and
        /// leaves the earlier answers in place; for example, cancelling the angle prompt keeps the
        /// new base X/Y with the old angle.
        /// </summary>
        private void GetBasePointAndAngle()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Editor ed = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.GetDocument(db).Editor;

            Matrix3d ucs = ed.CurrentUserCoordinateSystem;
            // The UCS is set to identity first, so the picked point comes back in world
            // coordinates and the TransformBy below leaves it unchanged.
            ed.CurrentUserCoordinateSystem = Matrix3d.Identity;

            PromptPointOptions ppts = new PromptPointOptions(DallaRelRes.IDS_GETBASEPOINTANDANGLE_MSG_1);
            PromptPointResult prptres = ed.GetPoint(ppts);
            Point3d base_pnt = Point3d.Origin;
            if (prptres.Status != PromptStatus.OK)
                return;

            base_pnt = prptres.Value.TransformBy(ed.CurrentUserCoordinateSystem);
            this.TB_BaseX.Text = base_pnt.X.ToString();
            this.TB_BaseY.Text = base_pnt.Y.ToString();

            PromptAngleOptions pao = new PromptAngleOptions(DallaRelRes.IDS_GETBASEPOINTANDANGLE_MSG_2);
            pao.BasePoint = prptres.Value;
            pao.UseBasePoint = true;
            pao.UseDashedLine = true;
            pao.UseAngleBase = true;
            PromptDoubleResult prdr = ed.GetAngle(pao);
            if (prdr.Status != PromptStatus.OK)
                return;

            // The angle comes back in radians and is shown in degrees; for example, π/2 becomes
            // 90.
            this.TB_RotateAngle.Text = (prdr.Value * 180 / (Math.PI)).ToString();

            Point3d origin = Point3d.Origin;
            Vector3d xAxis = Vector3d.XAxis;
            Vector3d yAxis = Vector3d.YAxis;
            Vector3d zAxis = Vector3d.ZAxis;
            Point3d newOrigin = base_pnt;
            // Rotating both world axes about Z by the picked angle gives the new in-plane frame
            // with its origin at the picked point.
            Vector3d newxAxis = Vector3d.XAxis.RotateBy(prdr.Value, Vector3d.ZAxis);
            Vector3d newyAxis = Vector3d.YAxis.RotateBy(prdr.Value, Vector3d.ZAxis);
            Vector3d newzAxis = Vector3d.ZAxis;

            ed.CurrentUserCoordinateSystem = Matrix3d.AlignCoordinateSystem(origin,
                                 xAxis, yAxis, zAxis,
                                 newOrigin, newxAxis, newyAxis, newzAxis);
            ed.UpdateScreen();

            PromptKeywordOptions pko = new PromptKeywordOptions(DallaRelRes.IDS_GETBASEPOINTANDANGLE_MSG_3);
            pko.Keywords.Add("Yes", DallaRelRes.IDS_GETBASEPOINTANDANGLE_KW_YES_LOCALNAME, DallaRelRes.IDS_GETBASEPOINTANDANGLE_YES_DISPLAYNAME);
            pko.Keywords.Add("No", DallaRelRes.IDS_GETBASEPOINTANDANGLE_KW_NO_LOCALNAME, DallaRelRes.IDS_GETBASEPOINTANDANGLE_NO_DISPLAYNAME);
            // The default keyword is "No", so the Y axis is not flipped unless "Yes" is chosen.
            pko.Keywords.Default = "No";
            pko.AllowNone = true;
            PromptResult pkr = ed.GetKeywords(pko);
            if (pkr.Status != PromptStatus.OK)
                return;

            if (pkr.StringResult == "No")
            {
                this.CKB_Negate.Checked = false;
                return;
            }
            // Flipping only the Y axis mirrors the frame across its X axis. The Negate box records
            // this so that SetCS can rebuild the same frame later.
            if (pkr.StringResult == "Yes")
            {
                // 反转Y轴,X轴不变
                newyAxis = newyAxis.Negate();

                ed.CurrentUserCoordinateSystem = Matrix3d.AlignCoordinateSystem(origin,
                                     xAxis, yAxis, zAxis,
                                     newOrigin, newxAxis, newyAxis, newzAxis);
                ed.UpdateScreen();
                this.CKB_Negate.Checked = true;
            }
        }

        /// <summary>
        /// Public entry that turns the radio state and text boxes into the editor UCS. CurCS uses
        /// the matrix stored in DimOrdinateOption.curCS; WCS uses identity. UCS aligns the world
        /// frame to a frame at (BaseX, BaseY, 0) rotated about Z by the degree value. For example,
        /// 30 becomes about 0.5236 radians, giving an X axis of about (0.866, 0.5, 0). If no button
        /// is checked, the UCS is left as it is but the screen is still refreshed.
        /// </summary>
        public void SetCS()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Editor ed = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.GetDocument(db).Editor;

            if (RB_CurCS.Checked)
                ed.CurrentUserCoordinateSystem = DimOrdinateOption.curCS;
            else if (RB_WCS.Checked)
                ed.CurrentUserCoordinateSystem = Matrix3d.Identity;
            else if (RB_UCS.Checked)
            {
                Point3d origin = Point3d.Origin;
                Vector3d xAxis = Vector3d.XAxis;
                Vector3d yAxis = Vector3d.YAxis;
                Vector3d zAxis = Vector3d.ZAxis;
                Point3d newOrigin = new Point3d(double.Parse(TB_BaseX.Text), double.Parse(this.TB_BaseY.Text), 0);
                double angle = double.Parse(this.TB_RotateAngle.Text) * Math.PI / 180;
                Vector3d newxAxis = Vector3d.XAxis.RotateBy(angle, Vector3d.ZAxis);
                Vector3d newyAxis = Vector3d.YAxis.RotateBy(angle, Vector3d.ZAxis);
                Vector3d newzAxis = Vector3d.ZAxis;
                // Must match the flip that GetBasePointAndAngle applies when the user answers Yes.
                if (this.CKB_Negate.Checked)
                {
                    newyAxis = newyAxis.Negate();
                }
                ed.CurrentUserCoordinateSystem = Matrix3d.AlignCoordinateSystem(origin,
                                     xAxis, yAxis, zAxis,
                                     newOrigin, newxAxis, newyAxis, newzAxis);
            }
            ed.UpdateScreen();
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so SetCS runs only for the
        /// button that became checked.
        /// </summary>
        private void RB_CurCS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RB_CurCS.Checked)
                SetCS();
        }

        private void RB_WCS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RB_WCS.Checked)
                SetCS();
        }

        /// <summary>
        /// The base, angle, flip and specify controls are enabled only while UCS is selected; the
        /// UCS preview is applied only when the button becomes checked.
        /// </summary>
        private void RB_UCS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RB_UCS.Checked)
            {
                this.LB_BaseX.Enabled = true;
                this.TB_BaseX.Enabled = true;
                this.LB_BaseY.Enabled = true;
                this.TB_BaseY.Enabled = true;
                this.LB_RotateAngle.Enabled = true;
                this.TB_RotateAngle.Enabled = true;
                this.CKB_Negate.Enabled = true;
                this.BT_SpecifyCS.Enabled = true;
                SetCS();
            }
            else
            {
                this.LB_BaseX.Enabled = false;
                this.TB_BaseX.Enabled = false;
                this.LB_BaseY.Enabled = false;
                this.TB_BaseY.Enabled = false;
                this.LB_RotateAngle.Enabled = false;
                this.TB_RotateAngle.Enabled = false;
                this.CKB_Negate.Enabled = false;
                this.BT_SpecifyCS.Enabled = false;
            }
        }

        /// <summary>
        /// Owner-draws each arrow item as its image followed by its text, offset by the image
        /// width. Index -1 draws nothing. Only the exact state NoAccelerator|NoFocusRect gets a
        /// white background; every other state, such as selected or focused, gets light blue.
        /// </summary>
        private void CB_ArrowStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle cbBound = e.Bounds;
            Size imgSize = imageList1.ImageSize;
            Font fnt = Tools.GetFont();

            if (e.Index >= 0)
            {
                string n = CB_ArrowStyle.GetItemText(CB_ArrowStyle.Items[e.Index]);
                using StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Near;
                if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    e.Graphics.FillRectangle(Brushes.White, cbBound);
                    imageList1.Draw(e.Graphics, new Point(cbBound.Left, cbBound.Top), e.Index);
                    e.Graphics.DrawString(n, fnt, Brushes.Black,
                        cbBound.Left + imgSize.Width, cbBound.Top);

                    // Draw the focus rectangle.
                    e.DrawFocusRectangle();
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.LightBlue, cbBound);
                    imageList1.Draw(e.Graphics, new Point(cbBound.Left, cbBound.Top), e.Index);
                    e.Graphics.DrawString(n, fnt, Brushes.Black,
                        cbBound.Left + imgSize.Width, cbBound.Top);

                    // Draw the focus rectangle.
                    e.DrawFocusRectangle();
                }
            }
        }

        /// <summary>
        /// Checking is skipped while Cancel holds focus, so clicking Cancel is not blocked by a
        /// warning. Bad text shows a warning and refocuses the box with all text selected. Good
        /// text is rewritten in double.ToString form; for example, " 12.50" becomes "12.5".
        /// </summary>
        private void TB_BaseX_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double base_x = 0;
            try
            {
                base_x = double.Parse(TB_BaseX.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_BASE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_BaseX.Focus();
                this.TB_BaseX.SelectAll();
                return;
            }
            TB_BaseX.Text = base_x.ToString();
        }

        /// <summary>
        /// Same steps as the base X handler, applied to the Y box.
        /// </summary>
        private void TB_BaseY_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double base_y = 0;
            try
            {
                base_y = double.Parse(TB_BaseY.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_BASE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_BaseY.Focus();
                this.TB_BaseY.SelectAll();
                return;
            }
            TB_BaseY.Text = base_y.ToString();
        }

        /// <summary>
        /// Same steps as the base handlers, with the angle's own warning message.
        /// </summary>
        private void TB_RotateAngle_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double angle = 0;
            try
            {
                angle = double.Parse(TB_RotateAngle.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_ROTATEANGLE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_RotateAngle.Focus();
                this.TB_RotateAngle.SelectAll();
                return;
            }
            TB_RotateAngle.Text = angle.ToString();
        }

        /// <summary>
        /// Beyond parsing, a size of zero or below is shown in normalized form and then rejected
        /// with a warning, matching the check in Confirm.
        /// </summary>
        private void TB_TextSize_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double textsize = 0;
            try
            {
                textsize = double.Parse(TB_TextSize.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_TEXTSIZE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_TextSize.Focus();
                this.TB_TextSize.SelectAll();
                return;
            }
            TB_TextSize.Text = textsize.ToString();
            if (textsize <= 0)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_TEXTSIZE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_TextSize.Focus();
                this.TB_TextSize.SelectAll();
            }
        }

        /// <summary>
        /// Unlike the other boxes, parse failures here refocus the box without a warning.
        /// </summary>
        private void TB_ArrowSize_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double arrowsize = 0;
            try
            {
                arrowsize = double.Parse(TB_ArrowSize.Text);
            }
            catch (Exception)
            {
                this.TB_ArrowSize.Focus();
                this.TB_ArrowSize.SelectAll();
                return;
            }
            // For example, -3 or 4e-7 becomes 0, 7e-7 becomes 1e-6, and 0.5 is kept.
            if (arrowsize < 0.0000005)   // 小于该值则设为零
                arrowsize = 0;
            else if (arrowsize < 0.000001)   // 大于上述值，小于1e-6则设为1e-6
                arrowsize = 0.000001;
            TB_ArrowSize.Text = arrowsize.ToString();
            return;
        }

        /// <summary>
        /// Same steps as text size: the box must parse and the value must be greater than zero.
        /// </summary>
        private void TB_Scale_Leave(object sender, EventArgs e)
        {
            if (this.BT_Cancel.ContainsFocus)
                return;
            double scale = 0;
            try
            {
                scale = double.Parse(TB_Scale.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_SCALE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_Scale.Focus();
                this.TB_Scale.SelectAll();
                return;
            }
            TB_Scale.Text = scale.ToString();
            if (scale <= 0)
            {
                MessageBox.Show(DallaRelRes.IDS_TB_SCALE_ERROR_MSG, DallaRelRes.IDS_ZWCAD_MSG, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.TB_Scale.Focus();
                this.TB_Scale.SelectAll();
                return;
            }
        }

        private void BT_Help_Click(object sender, EventArgs e)
        {
            // Opens the host application's help on the "EXDIMORDINATE" topic, then returns focus
            // to the button.
            ZwSoft.ZwCAD.ApplicationServices.Application.InvokeHelp(null, "EXDIMORDINATE");
            this.BT_Help.Focus();
        }

        private void BT_Help_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+H opens the same help topic, but only while the help button has focus.
            if (Keys.H == e.KeyCode && e.Alt)
            {
                ZwSoft.ZwCAD.ApplicationServices.Application.InvokeHelp(null, "EXDIMORDINATE");
                this.BT_Help.Focus();
            }
        }
    }
}
