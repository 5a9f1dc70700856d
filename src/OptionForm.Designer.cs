namespace DallaRel
{
    partial class OptionForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RB_CurCS = new System.Windows.Forms.RadioButton();
            this.RB_WCS = new System.Windows.Forms.RadioButton();
            this.RB_UCS = new System.Windows.Forms.RadioButton();
            this.LB_BaseX = new System.Windows.Forms.Label();
            this.TB_BaseX = new System.Windows.Forms.TextBox();
            this.TB_BaseY = new System.Windows.Forms.TextBox();
            this.LB_BaseY = new System.Windows.Forms.Label();
            this.TB_RotateAngle = new System.Windows.Forms.TextBox();
            this.LB_RotateAngle = new System.Windows.Forms.Label();
            this.GB_CS = new System.Windows.Forms.GroupBox();
            this.CKB_Negate = new System.Windows.Forms.CheckBox();
            this.BT_SpecifyCS = new System.Windows.Forms.Button();
            this.label_TextStyle = new System.Windows.Forms.Label();
            this.CB_TextStyle = new System.Windows.Forms.ComboBox();
            this.CB_ArrowStyle = new System.Windows.Forms.ComboBox();
            this.label_ArrowStyle = new System.Windows.Forms.Label();
            this.label_TextSize = new System.Windows.Forms.Label();
            this.TB_ArrowSize = new System.Windows.Forms.TextBox();
            this.label_ArrowSize = new System.Windows.Forms.Label();
            this.TB_SymbolX = new System.Windows.Forms.TextBox();
            this.label_SymbolX = new System.Windows.Forms.Label();
            this.TB_SymbolY = new System.Windows.Forms.TextBox();
            this.label_SymbolY = new System.Windows.Forms.Label();
            this.GB_DimStyle = new System.Windows.Forms.GroupBox();
            this.TB_Scale = new System.Windows.Forms.TextBox();
            this.CB_TextDirection = new System.Windows.Forms.ComboBox();
            this.LB_TextDirection = new System.Windows.Forms.Label();
            this.CKB_Exchange = new System.Windows.Forms.CheckBox();
            this.TB_TextSize = new System.Windows.Forms.TextBox();
            this.label_Scale = new System.Windows.Forms.Label();
            this.label_Precision = new System.Windows.Forms.Label();
            this.CB_Precision = new System.Windows.Forms.ComboBox();
            this.BT_Confirm = new System.Windows.Forms.Button();
            this.BT_Cancel = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.BT_Help = new System.Windows.Forms.Button();
            this.GB_CS.SuspendLayout();
            this.GB_DimStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // RB_CurCS
            // 
            this.RB_CurCS.AutoSize = true;
            this.RB_CurCS.Location = new System.Drawing.Point(11, 27);
            this.RB_CurCS.Name = "RB_CurCS";
            this.RB_CurCS.Size = new System.Drawing.Size(173, 16);
            this.RB_CurCS.TabIndex = 0;
            this.RB_CurCS.TabStop = true;
            this.RB_CurCS.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_RB_CURCS;
            this.RB_CurCS.UseVisualStyleBackColor = true;
            this.RB_CurCS.CheckedChanged += new System.EventHandler(this.RB_CurCS_CheckedChanged);
            // 
            // RB_WCS
            // 
            this.RB_WCS.AutoSize = true;
            this.RB_WCS.Location = new System.Drawing.Point(11, 64);
            this.RB_WCS.Name = "RB_WCS";
            this.RB_WCS.Size = new System.Drawing.Size(161, 16);
            this.RB_WCS.TabIndex = 1;
            this.RB_WCS.TabStop = true;
            this.RB_WCS.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_RB_WCS;
            this.RB_WCS.UseVisualStyleBackColor = true;
            this.RB_WCS.CheckedChanged += new System.EventHandler(this.RB_WCS_CheckedChanged);
            // 
            // RB_UCS
            // 
            this.RB_UCS.AutoSize = true;
            this.RB_UCS.Location = new System.Drawing.Point(11, 101);
            this.RB_UCS.Name = "RB_UCS";
            this.RB_UCS.Size = new System.Drawing.Size(167, 16);
            this.RB_UCS.TabIndex = 2;
            this.RB_UCS.TabStop = true;
            this.RB_UCS.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_RB_UCS;
            this.RB_UCS.UseVisualStyleBackColor = true;
            this.RB_UCS.CheckedChanged += new System.EventHandler(this.RB_UCS_CheckedChanged);
            // 
            // LB_BaseX
            // 
            this.LB_BaseX.AutoSize = true;
            this.LB_BaseX.Location = new System.Drawing.Point(13, 138);
            this.LB_BaseX.Name = "LB_BaseX";
            this.LB_BaseX.Size = new System.Drawing.Size(83, 12);
            this.LB_BaseX.TabIndex = 3;
            this.LB_BaseX.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LB_BASEX;
            this.LB_BaseX.Enabled = false;
            // 
            // TB_BaseX
            // 
            this.TB_BaseX.Location = new System.Drawing.Point(130, 134);
            this.TB_BaseX.Name = "TB_BaseX";
            this.TB_BaseX.Size = new System.Drawing.Size(83, 21);
            this.TB_BaseX.TabIndex = 4;
            this.TB_BaseX.Text = "0";
            this.TB_BaseX.Leave += new System.EventHandler(this.TB_BaseX_Leave);
            this.TB_BaseX.Enabled = false;
            // 
            // TB_BaseY
            // 
            this.TB_BaseY.Location = new System.Drawing.Point(130, 167);
            this.TB_BaseY.Name = "TB_BaseY";
            this.TB_BaseY.Size = new System.Drawing.Size(83, 21);
            this.TB_BaseY.TabIndex = 6;
            this.TB_BaseY.Text = "0";
            this.TB_BaseY.Leave += new System.EventHandler(this.TB_BaseY_Leave);
            this.TB_BaseY.Enabled = false;
            // 
            // LB_BaseY
            // 
            this.LB_BaseY.AutoSize = true;
            this.LB_BaseY.Location = new System.Drawing.Point(13, 171);
            this.LB_BaseY.Name = "LB_BaseY";
            this.LB_BaseY.Size = new System.Drawing.Size(83, 12);
            this.LB_BaseY.TabIndex = 5;
            this.LB_BaseY.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LB_BASEY;
            this.LB_BaseY.Enabled = false;
            // 
            // TB_RotateAngle
            // 
            this.TB_RotateAngle.Location = new System.Drawing.Point(130, 200);
            this.TB_RotateAngle.Name = "TB_RotateAngle";
            this.TB_RotateAngle.Size = new System.Drawing.Size(83, 21);
            this.TB_RotateAngle.TabIndex = 8;
            this.TB_RotateAngle.Text = "0";
            this.TB_RotateAngle.Leave += new System.EventHandler(this.TB_RotateAngle_Leave);
            this.TB_RotateAngle.Enabled = false;
            // 
            // LB_RotateAngle
            // 
            this.LB_RotateAngle.AutoSize = true;
            this.LB_RotateAngle.Location = new System.Drawing.Point(13, 204);
            this.LB_RotateAngle.Name = "LB_RotateAngle";
            this.LB_RotateAngle.Size = new System.Drawing.Size(89, 12);
            this.LB_RotateAngle.TabIndex = 7;
            this.LB_RotateAngle.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LB_ROTATEANGLE;
            this.LB_RotateAngle.Enabled = false;
            // 
            // GB_CS
            // 
            this.GB_CS.Controls.Add(this.CKB_Negate);
            this.GB_CS.Controls.Add(this.BT_SpecifyCS);
            this.GB_CS.Controls.Add(this.RB_UCS);
            this.GB_CS.Controls.Add(this.TB_BaseX);
            this.GB_CS.Controls.Add(this.TB_RotateAngle);
            this.GB_CS.Controls.Add(this.LB_BaseY);
            this.GB_CS.Controls.Add(this.RB_CurCS);
            this.GB_CS.Controls.Add(this.LB_BaseX);
            this.GB_CS.Controls.Add(this.LB_RotateAngle);
            this.GB_CS.Controls.Add(this.TB_BaseY);
            this.GB_CS.Controls.Add(this.RB_WCS);
            this.GB_CS.Location = new System.Drawing.Point(19, 12);
            this.GB_CS.Name = "GB_CS";
            this.GB_CS.Size = new System.Drawing.Size(233, 335);
            this.GB_CS.TabIndex = 10;
            this.GB_CS.TabStop = false;
            this.GB_CS.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_GB_CS;
            // 
            // CKB_Negate
            // 
            this.CKB_Negate.AutoSize = true;
            this.CKB_Negate.Location = new System.Drawing.Point(12, 237);
            this.CKB_Negate.Name = "CKB_Negate";
            this.CKB_Negate.Size = new System.Drawing.Size(168, 16);
            this.CKB_Negate.TabIndex = 10;
            this.CKB_Negate.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_CKB_NEGATE;
            this.CKB_Negate.UseVisualStyleBackColor = true;
            this.CKB_Negate.Enabled = false;
            // 
            // BT_SpecifyCS
            // 
            this.BT_SpecifyCS.Location = new System.Drawing.Point(15, 278);
            this.BT_SpecifyCS.Name = "BT_SpecifyCS";
            this.BT_SpecifyCS.Size = new System.Drawing.Size(196, 32);
            this.BT_SpecifyCS.TabIndex = 9;
            this.BT_SpecifyCS.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_BT_SPECIFYCS;
            this.BT_SpecifyCS.UseVisualStyleBackColor = true;
            this.BT_SpecifyCS.Click += new System.EventHandler(this.BT_SpecifyCS_Click);
            this.BT_SpecifyCS.Enabled = false;
            // 
            // label_TextStyle
            // 
            this.label_TextStyle.AutoSize = true;
            this.label_TextStyle.Location = new System.Drawing.Point(9, 24);
            this.label_TextStyle.Name = "label_TextStyle";
            this.label_TextStyle.Size = new System.Drawing.Size(65, 12);
            this.label_TextStyle.TabIndex = 9;
            this.label_TextStyle.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_TEXTSTYLE;
            // 
            // CB_TextStyle
            // 
            this.CB_TextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_TextStyle.FormattingEnabled = true;
            this.CB_TextStyle.Location = new System.Drawing.Point(146, 20);
            this.CB_TextStyle.Name = "CB_TextStyle";
            this.CB_TextStyle.Size = new System.Drawing.Size(198, 20);
            this.CB_TextStyle.TabIndex = 11;
            // 
            // CB_ArrowStyle
            // 
            this.CB_ArrowStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CB_ArrowStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_ArrowStyle.FormattingEnabled = true;
            this.CB_ArrowStyle.Location = new System.Drawing.Point(146, 109);
            this.CB_ArrowStyle.Name = "CB_ArrowStyle";
            this.CB_ArrowStyle.Size = new System.Drawing.Size(198, 22);
            this.CB_ArrowStyle.TabIndex = 13;
            this.CB_ArrowStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CB_ArrowStyle_DrawItem);
            // 
            // label_ArrowStyle
            // 
            this.label_ArrowStyle.AutoSize = true;
            this.label_ArrowStyle.Location = new System.Drawing.Point(9, 114);
            this.label_ArrowStyle.Name = "label_ArrowStyle";
            this.label_ArrowStyle.Size = new System.Drawing.Size(71, 12);
            this.label_ArrowStyle.TabIndex = 12;
            this.label_ArrowStyle.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_ARROWSTYLE;
            // 
            // label_TextSize
            // 
            this.label_TextSize.AutoSize = true;
            this.label_TextSize.Location = new System.Drawing.Point(9, 54);
            this.label_TextSize.Name = "label_TextSize";
            this.label_TextSize.Size = new System.Drawing.Size(71, 12);
            this.label_TextSize.TabIndex = 14;
            this.label_TextSize.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_TEXTSIZE;
            // 
            // TB_ArrowSize
            // 
            this.TB_ArrowSize.Location = new System.Drawing.Point(146, 140);
            this.TB_ArrowSize.Name = "TB_ArrowSize";
            this.TB_ArrowSize.Size = new System.Drawing.Size(198, 21);
            this.TB_ArrowSize.TabIndex = 15;
            this.TB_ArrowSize.Text = "0";
            this.TB_ArrowSize.Leave += new System.EventHandler(this.TB_ArrowSize_Leave);
            // 
            // label_ArrowSize
            // 
            this.label_ArrowSize.AutoSize = true;
            this.label_ArrowSize.Location = new System.Drawing.Point(9, 144);
            this.label_ArrowSize.Name = "label_ArrowSize";
            this.label_ArrowSize.Size = new System.Drawing.Size(65, 12);
            this.label_ArrowSize.TabIndex = 16;
            this.label_ArrowSize.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_ARROWSIZE;
            // 
            // TB_SymbolX
            // 
            this.TB_SymbolX.Location = new System.Drawing.Point(146, 230);
            this.TB_SymbolX.Name = "TB_SymbolX";
            this.TB_SymbolX.Size = new System.Drawing.Size(198, 21);
            this.TB_SymbolX.TabIndex = 17;
            this.TB_SymbolX.Text = "X";
            // 
            // label_SymbolX
            // 
            this.label_SymbolX.AutoSize = true;
            this.label_SymbolX.Location = new System.Drawing.Point(9, 232);
            this.label_SymbolX.Name = "label_SymbolX";
            this.label_SymbolX.Size = new System.Drawing.Size(119, 12);
            this.label_SymbolX.TabIndex = 18;
            this.label_SymbolX.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_SYMBOLX;
            // 
            // TB_SymbolY
            // 
            this.TB_SymbolY.Location = new System.Drawing.Point(146, 260);
            this.TB_SymbolY.Name = "TB_SymbolY";
            this.TB_SymbolY.Size = new System.Drawing.Size(198, 21);
            this.TB_SymbolY.TabIndex = 19;
            this.TB_SymbolY.Text = "Y";
            // 
            // label_SymbolY
            // 
            this.label_SymbolY.AutoSize = true;
            this.label_SymbolY.Location = new System.Drawing.Point(9, 262);
            this.label_SymbolY.Name = "label_SymbolY";
            this.label_SymbolY.Size = new System.Drawing.Size(119, 12);
            this.label_SymbolY.TabIndex = 20;
            this.label_SymbolY.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_SYMBOLY;
            // 
            // GB_DimStyle
            // 
            this.GB_DimStyle.Controls.Add(this.TB_Scale);
            this.GB_DimStyle.Controls.Add(this.CB_TextDirection);
            this.GB_DimStyle.Controls.Add(this.LB_TextDirection);
            this.GB_DimStyle.Controls.Add(this.CKB_Exchange);
            this.GB_DimStyle.Controls.Add(this.TB_TextSize);
            this.GB_DimStyle.Controls.Add(this.label_Scale);
            this.GB_DimStyle.Controls.Add(this.label_Precision);
            this.GB_DimStyle.Controls.Add(this.CB_Precision);
            this.GB_DimStyle.Controls.Add(this.label_TextSize);
            this.GB_DimStyle.Controls.Add(this.TB_SymbolY);
            this.GB_DimStyle.Controls.Add(this.label_TextStyle);
            this.GB_DimStyle.Controls.Add(this.label_SymbolY);
            this.GB_DimStyle.Controls.Add(this.CB_TextStyle);
            this.GB_DimStyle.Controls.Add(this.TB_SymbolX);
            this.GB_DimStyle.Controls.Add(this.label_ArrowStyle);
            this.GB_DimStyle.Controls.Add(this.label_SymbolX);
            this.GB_DimStyle.Controls.Add(this.CB_ArrowStyle);
            this.GB_DimStyle.Controls.Add(this.TB_ArrowSize);
            this.GB_DimStyle.Controls.Add(this.label_ArrowSize);
            this.GB_DimStyle.Location = new System.Drawing.Point(271, 12);
            this.GB_DimStyle.Name = "GB_DimStyle";
            this.GB_DimStyle.Size = new System.Drawing.Size(355, 335);
            this.GB_DimStyle.TabIndex = 21;
            this.GB_DimStyle.TabStop = false;
            this.GB_DimStyle.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_GB_DIMSTYLE;
            // 
            // TB_Scale
            // 
            this.TB_Scale.Location = new System.Drawing.Point(146, 200);
            this.TB_Scale.Name = "TB_Scale";
            this.TB_Scale.Size = new System.Drawing.Size(198, 21);
            this.TB_Scale.TabIndex = 30;
            this.TB_Scale.Text = "1";
            this.TB_Scale.Leave += new System.EventHandler(this.TB_Scale_Leave);
            // 
            // CB_TextDirection
            // 
            this.CB_TextDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_TextDirection.FormattingEnabled = true;
            this.CB_TextDirection.Location = new System.Drawing.Point(146, 80);
            this.CB_TextDirection.Name = "CB_TextDirection";
            this.CB_TextDirection.Size = new System.Drawing.Size(198, 20);
            this.CB_TextDirection.TabIndex = 29;
            // 
            // LB_TextDirection
            // 
            this.LB_TextDirection.AutoSize = true;
            this.LB_TextDirection.Location = new System.Drawing.Point(9, 84);
            this.LB_TextDirection.Name = "LB_TextDirection";
            this.LB_TextDirection.Size = new System.Drawing.Size(89, 12);
            this.LB_TextDirection.TabIndex = 28;
            this.LB_TextDirection.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LB_TEXTDIRECTION;
            // 
            // CKB_Exchange
            // 
            this.CKB_Exchange.AutoSize = true;
            this.CKB_Exchange.Location = new System.Drawing.Point(9, 294);
            this.CKB_Exchange.Name = "CKB_Exchange";
            this.CKB_Exchange.Size = new System.Drawing.Size(360, 16);
            this.CKB_Exchange.TabIndex = 11;
            this.CKB_Exchange.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_CKB_EXCHANGE;
            this.CKB_Exchange.UseVisualStyleBackColor = true;
            // 
            // TB_TextSize
            // 
            this.TB_TextSize.Location = new System.Drawing.Point(146, 50);
            this.TB_TextSize.Name = "TB_TextSize";
            this.TB_TextSize.Size = new System.Drawing.Size(198, 21);
            this.TB_TextSize.TabIndex = 27;
            this.TB_TextSize.Text = "0";
            this.TB_TextSize.Leave += new System.EventHandler(this.TB_TextSize_Leave);
            // 
            // label_Scale
            // 
            this.label_Scale.AutoSize = true;
            this.label_Scale.Location = new System.Drawing.Point(9, 204);
            this.label_Scale.Name = "label_Scale";
            this.label_Scale.Size = new System.Drawing.Size(77, 12);
            this.label_Scale.TabIndex = 24;
            this.label_Scale.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_SCALE;
            // 
            // label_Precision
            // 
            this.label_Precision.AutoSize = true;
            this.label_Precision.Location = new System.Drawing.Point(9, 174);
            this.label_Precision.Name = "label_Precision";
            this.label_Precision.Size = new System.Drawing.Size(59, 12);
            this.label_Precision.TabIndex = 21;
            this.label_Precision.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_LABEL_PRECISION;
            // 
            // CB_Precision
            // 
            this.CB_Precision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Precision.FormattingEnabled = true;
            this.CB_Precision.Location = new System.Drawing.Point(146, 170);
            this.CB_Precision.Name = "CB_Precision";
            this.CB_Precision.Size = new System.Drawing.Size(198, 20);
            this.CB_Precision.TabIndex = 22;
            // 
            // BT_Confirm
            // 
            this.BT_Confirm.Location = new System.Drawing.Point(354, 353);
            this.BT_Confirm.Name = "BT_Confirm";
            this.BT_Confirm.Size = new System.Drawing.Size(80, 24);
            this.BT_Confirm.TabIndex = 22;
            this.BT_Confirm.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_BT_CONFIRM;
            this.BT_Confirm.UseVisualStyleBackColor = true;
            this.BT_Confirm.Click += new System.EventHandler(this.BT_Confirm_Click);
            // 
            // BT_Cancel
            // 
            this.BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BT_Cancel.Location = new System.Drawing.Point(450, 353);
            this.BT_Cancel.Name = "BT_Cancel";
            this.BT_Cancel.Size = new System.Drawing.Size(80, 24);
            this.BT_Cancel.TabIndex = 23;
            this.BT_Cancel.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_BT_CANCEL;
            this.BT_Cancel.UseVisualStyleBackColor = true;
            this.BT_Cancel.Click += new System.EventHandler(this.BT_Cancel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = DallaRel.Properties.DallaRelRes.ID_IMAGELIST_DIMARROW;
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "dimarw_closedfilled_1st.bmp");
            this.imageList1.Images.SetKeyName(1, "dimarw_closedblank_1st.bmp");
            this.imageList1.Images.SetKeyName(2, "dimarw_closed_1st.bmp");
            this.imageList1.Images.SetKeyName(3, "dimarw_dot_1st.bmp");
            this.imageList1.Images.SetKeyName(4, "dimarw_archtick_1st.bmp");
            this.imageList1.Images.SetKeyName(5, "dimarw_oblique_1st.bmp");
            this.imageList1.Images.SetKeyName(6, "dimarw_open_1st.bmp");
            this.imageList1.Images.SetKeyName(7, "dimarw_origin_1st.bmp");
            this.imageList1.Images.SetKeyName(8, "dimarrow_origin2_first.bmp");
            this.imageList1.Images.SetKeyName(9, "dimarw_open90_1st.bmp");
            this.imageList1.Images.SetKeyName(10, "dimarw_open30_1st.bmp");
            this.imageList1.Images.SetKeyName(11, "dimarw_dotsmall_1st.bmp");
            this.imageList1.Images.SetKeyName(12, "dimarw_dotblank_1st.bmp");
            this.imageList1.Images.SetKeyName(13, "dimarrow_small_first.bmp");
            this.imageList1.Images.SetKeyName(14, "dimarw_boxblank_1st.bmp");
            this.imageList1.Images.SetKeyName(15, "dimarw_boxfilled_1st.bmp");
            this.imageList1.Images.SetKeyName(16, "dimarw_datumblank_1st.bmp");
            this.imageList1.Images.SetKeyName(17, "dimarw_datumfilled_1st.bmp");
            this.imageList1.Images.SetKeyName(18, "dimarw_integral_1st.bmp");
            this.imageList1.Images.SetKeyName(19, "dimarw_none_1st.bmp");
            // 
            // BT_Help
            // 
            this.BT_Help.Location = new System.Drawing.Point(546, 353);
            this.BT_Help.Name = "BT_Help";
            this.BT_Help.Size = new System.Drawing.Size(80, 24);
            this.BT_Help.TabIndex = 24;
            this.BT_Help.Text = DallaRel.Properties.DallaRelRes.IDS_BT_HELP;
            this.BT_Help.UseVisualStyleBackColor = true;
            this.BT_Help.Click += new System.EventHandler(this.BT_Help_Click);
            this.BT_Help.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BT_Help_KeyDown);
            // 
            // OptionForm
            // 
            this.AcceptButton = this.BT_Confirm;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BT_Cancel;
            this.ClientSize = new System.Drawing.Size(640, 380);
            this.Controls.Add(this.BT_Help);
            this.Controls.Add(this.BT_Cancel);
            this.Controls.Add(this.BT_Confirm);
            this.Controls.Add(this.GB_DimStyle);
            this.Controls.Add(this.GB_CS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.Text = DallaRel.Properties.DallaRelRes.IDS_OPTIONFORM_TITLE;
            this.ShowInTaskbar = false;
            this.GB_CS.ResumeLayout(false);
            this.GB_CS.PerformLayout();
            this.GB_DimStyle.ResumeLayout(false);
            this.GB_DimStyle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton RB_CurCS;
        private System.Windows.Forms.RadioButton RB_WCS;
        private System.Windows.Forms.RadioButton RB_UCS;
        private System.Windows.Forms.Label LB_BaseX;
        private System.Windows.Forms.TextBox TB_BaseX;
        private System.Windows.Forms.TextBox TB_BaseY;
        private System.Windows.Forms.Label LB_BaseY;
        private System.Windows.Forms.TextBox TB_RotateAngle;
        private System.Windows.Forms.Label LB_RotateAngle;
        private System.Windows.Forms.GroupBox GB_CS;
        private System.Windows.Forms.Label label_TextStyle;
        private System.Windows.Forms.ComboBox CB_TextStyle;
        private System.Windows.Forms.ComboBox CB_ArrowStyle;
        private System.Windows.Forms.Label label_ArrowStyle;
        private System.Windows.Forms.Label label_TextSize;
        private System.Windows.Forms.TextBox TB_ArrowSize;
        private System.Windows.Forms.Label label_ArrowSize;
        private System.Windows.Forms.TextBox TB_SymbolX;
        private System.Windows.Forms.Label label_SymbolX;
        private System.Windows.Forms.TextBox TB_SymbolY;
        private System.Windows.Forms.Label label_SymbolY;
        private System.Windows.Forms.GroupBox GB_DimStyle;
        private System.Windows.Forms.Button BT_Confirm;
        private System.Windows.Forms.Button BT_Cancel;
        private System.Windows.Forms.Label label_Scale;
        private System.Windows.Forms.Label label_Precision;
        private System.Windows.Forms.ComboBox CB_Precision;
        private System.Windows.Forms.TextBox TB_TextSize;
        private System.Windows.Forms.Button BT_SpecifyCS;
        private System.Windows.Forms.CheckBox CKB_Negate;
        private System.Windows.Forms.CheckBox CKB_Exchange;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ComboBox CB_TextDirection;
        private System.Windows.Forms.Label LB_TextDirection;
        private System.Windows.Forms.Button BT_Help;
        private System.Windows.Forms.TextBox TB_Scale;
    }
}
