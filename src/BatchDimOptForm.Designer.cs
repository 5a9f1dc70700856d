namespace DallaRel
{
    partial class BatchDimOptForm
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.CKB_DimBlkRef = new System.Windows.Forms.CheckBox();
            this.CKB_DimCircle = new System.Windows.Forms.CheckBox();
            this.CKB_DimPolyline = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TB_Offset = new System.Windows.Forms.TextBox();
            this.LB_Offset = new System.Windows.Forms.Label();
            this.LB_Position = new System.Windows.Forms.Label();
            this.CB_Position = new System.Windows.Forms.ComboBox();
            this.BT_CancelBatch = new System.Windows.Forms.Button();
            this.BT_ConfirmBatch = new System.Windows.Forms.Button();
            this.BT_HelpBatch = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CKB_DimBlkRef
            // 
            this.CKB_DimBlkRef.AutoSize = true;
            this.CKB_DimBlkRef.Location = new System.Drawing.Point(20, 21);
            this.CKB_DimBlkRef.Name = "CKB_DimBlkRef";
            this.CKB_DimBlkRef.Size = new System.Drawing.Size(114, 16);
            this.CKB_DimBlkRef.TabIndex = 0;
            this.CKB_DimBlkRef.Text = global::DallaRel.Properties.DallaRelRes.IDS_CKB_DIMBLKREF;
            this.CKB_DimBlkRef.UseVisualStyleBackColor = true;
            // 
            // CKB_DimCircle
            // 
            this.CKB_DimCircle.AutoSize = true;
            this.CKB_DimCircle.Location = new System.Drawing.Point(20, 44);
            this.CKB_DimCircle.Name = "CKB_DimCircle";
            this.CKB_DimCircle.Size = new System.Drawing.Size(60, 16);
            this.CKB_DimCircle.TabIndex = 1;
            this.CKB_DimCircle.Text = global::DallaRel.Properties.DallaRelRes.IDS_CKB_DIMCIRCLE;
            this.CKB_DimCircle.UseVisualStyleBackColor = true;
            // 
            // CKB_DimPolyline
            // 
            this.CKB_DimPolyline.AutoSize = true;
            this.CKB_DimPolyline.Location = new System.Drawing.Point(20, 67);
            this.CKB_DimPolyline.Name = "CKB_DimPolyline";
            this.CKB_DimPolyline.Size = new System.Drawing.Size(72, 16);
            this.CKB_DimPolyline.TabIndex = 2;
            this.CKB_DimPolyline.Text = global::DallaRel.Properties.DallaRelRes.IDS_CKB_DIMPOLYLINE;
            this.CKB_DimPolyline.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CKB_DimBlkRef);
            this.groupBox1.Controls.Add(this.CKB_DimPolyline);
            this.groupBox1.Controls.Add(this.CKB_DimCircle);
            this.groupBox1.Location = new System.Drawing.Point(16, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 95);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = global::DallaRel.Properties.DallaRelRes.IDS_CKB_GROUPBOX;
            // 
            // TB_Offset
            // 
            this.TB_Offset.Location = new System.Drawing.Point(156, 123);
            this.TB_Offset.Name = "TB_Offset";
            this.TB_Offset.Size = new System.Drawing.Size(112, 21);
            this.TB_Offset.TabIndex = 4;
            this.TB_Offset.Leave += new System.EventHandler(this.TB_Offset_Leave);
            // 
            // LB_Offset
            // 
            this.LB_Offset.AutoSize = true;
            this.LB_Offset.Location = new System.Drawing.Point(14, 126);
            this.LB_Offset.Name = "LB_Offset";
            this.LB_Offset.Size = new System.Drawing.Size(101, 12);
            this.LB_Offset.TabIndex = 5;
            this.LB_Offset.Text = global::DallaRel.Properties.DallaRelRes.IDS_LB_OFFSET;
            // 
            // LB_Position
            // 
            this.LB_Position.AutoSize = true;
            this.LB_Position.Location = new System.Drawing.Point(14, 164);
            this.LB_Position.Name = "LB_Position";
            this.LB_Position.Size = new System.Drawing.Size(113, 12);
            this.LB_Position.TabIndex = 6;
            this.LB_Position.Text = global::DallaRel.Properties.DallaRelRes.IDS_LB_POSITION;
            // 
            // CB_Position
            // 
            this.CB_Position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Position.FormattingEnabled = true;
            this.CB_Position.Location = new System.Drawing.Point(156, 161);
            this.CB_Position.Name = "CB_Position";
            this.CB_Position.Size = new System.Drawing.Size(112, 20);
            this.CB_Position.TabIndex = 7;
            // 
            // BT_CancelBatch
            // 
            this.BT_CancelBatch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BT_CancelBatch.Location = new System.Drawing.Point(180, 203);
            this.BT_CancelBatch.Name = "BT_CancelBatch";
            this.BT_CancelBatch.Size = new System.Drawing.Size(75, 22);
            this.BT_CancelBatch.TabIndex = 25;
            this.BT_CancelBatch.Text = global::DallaRel.Properties.DallaRelRes.IDS_BT_CANCELBATCH;
            this.BT_CancelBatch.UseVisualStyleBackColor = true;
            this.BT_CancelBatch.Click += new System.EventHandler(this.BT_CancelBatch_Click);
            // 
            // BT_ConfirmBatch
            // 
            this.BT_ConfirmBatch.Location = new System.Drawing.Point(89, 203);
            this.BT_ConfirmBatch.Name = "BT_ConfirmBatch";
            this.BT_ConfirmBatch.Size = new System.Drawing.Size(85, 22);
            this.BT_ConfirmBatch.TabIndex = 24;
            this.BT_ConfirmBatch.Text = global::DallaRel.Properties.DallaRelRes.IDS_BT_CONFIRMBATCH;
            this.BT_ConfirmBatch.UseVisualStyleBackColor = true;
            this.BT_ConfirmBatch.Click += new System.EventHandler(this.BT_ConfirmBatch_Click);
            // 
            // BT_HelpBatch
            // 
            this.BT_HelpBatch.Location = new System.Drawing.Point(261, 203);
            this.BT_HelpBatch.Name = "BT_HelpBatch";
            this.BT_HelpBatch.Size = new System.Drawing.Size(75, 22);
            this.BT_HelpBatch.TabIndex = 26;
            this.BT_HelpBatch.Text = global::DallaRel.Properties.DallaRelRes.IDS_BT_HELP;
            this.BT_HelpBatch.UseVisualStyleBackColor = true;
            this.BT_HelpBatch.Click += new System.EventHandler(this.BT_HelpBatch_Click);
            this.BT_HelpBatch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BT_HelpBatch_KeyDown);
            // 
            // BatchDimOptForm
            // 
            this.AcceptButton = this.BT_ConfirmBatch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BT_CancelBatch;
            this.ClientSize = new System.Drawing.Size(348, 237);
            this.Controls.Add(this.BT_HelpBatch);
            this.Controls.Add(this.BT_CancelBatch);
            this.Controls.Add(this.BT_ConfirmBatch);
            this.Controls.Add(this.CB_Position);
            this.Controls.Add(this.LB_Position);
            this.Controls.Add(this.LB_Offset);
            this.Controls.Add(this.TB_Offset);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchDimOptForm";
            this.Text = global::DallaRel.Properties.DallaRelRes.IDS_BATCHDIMOPTFORM;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox CKB_DimBlkRef;
        private System.Windows.Forms.CheckBox CKB_DimCircle;
        private System.Windows.Forms.CheckBox CKB_DimPolyline;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox TB_Offset;
        private System.Windows.Forms.Label LB_Offset;
        private System.Windows.Forms.Label LB_Position;
        private System.Windows.Forms.ComboBox CB_Position;
        private System.Windows.Forms.Button BT_CancelBatch;
        private System.Windows.Forms.Button BT_ConfirmBatch;
        private System.Windows.Forms.Button BT_HelpBatch;
    }
}
