namespace MacroEditor2 {
    partial class ucKeyEdit {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucKeyEdit));
            this.checkBoxCTRL = new System.Windows.Forms.CheckBox();
            this.checkBoxALT = new System.Windows.Forms.CheckBox();
            this.checkBoxSHIFT = new System.Windows.Forms.CheckBox();
            this.textBoxKeyEdit = new System.Windows.Forms.TextBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.contextMenuStripKeys = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // checkBoxCTRL
            // 
            resources.ApplyResources(this.checkBoxCTRL, "checkBoxCTRL");
            this.checkBoxCTRL.Name = "checkBoxCTRL";
            this.checkBoxCTRL.UseVisualStyleBackColor = true;
            this.checkBoxCTRL.CheckedChanged += new System.EventHandler(this.checkBoxCTRL_CheckedChanged);
            // 
            // checkBoxALT
            // 
            resources.ApplyResources(this.checkBoxALT, "checkBoxALT");
            this.checkBoxALT.Name = "checkBoxALT";
            this.checkBoxALT.UseVisualStyleBackColor = true;
            this.checkBoxALT.CheckedChanged += new System.EventHandler(this.checkBoxALT_CheckedChanged);
            // 
            // checkBoxSHIFT
            // 
            resources.ApplyResources(this.checkBoxSHIFT, "checkBoxSHIFT");
            this.checkBoxSHIFT.Name = "checkBoxSHIFT";
            this.checkBoxSHIFT.UseVisualStyleBackColor = true;
            this.checkBoxSHIFT.CheckedChanged += new System.EventHandler(this.checkBoxSHIFT_CheckedChanged);
            // 
            // textBoxKeyEdit
            // 
            resources.ApplyResources(this.textBoxKeyEdit, "textBoxKeyEdit");
            this.textBoxKeyEdit.Name = "textBoxKeyEdit";
            this.textBoxKeyEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxKeyEdit_KeyDown);
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // contextMenuStripKeys
            // 
            resources.ApplyResources(this.contextMenuStripKeys, "contextMenuStripKeys");
            this.contextMenuStripKeys.Name = "contextMenuStripKeys";
            // 
            // ucKeyEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.textBoxKeyEdit);
            this.Controls.Add(this.checkBoxSHIFT);
            this.Controls.Add(this.checkBoxALT);
            this.Controls.Add(this.checkBoxCTRL);
            this.Name = "ucKeyEdit";
            this.Load += new System.EventHandler(this.ucMacroEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox checkBoxCTRL;
        private System.Windows.Forms.CheckBox checkBoxALT;
        private System.Windows.Forms.CheckBox checkBoxSHIFT;
        private System.Windows.Forms.TextBox textBoxKeyEdit;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripKeys;
    }
}
