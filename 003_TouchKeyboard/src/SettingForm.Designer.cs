namespace TouchKeyboard
{
    partial class SettingForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonSelectProfile = new System.Windows.Forms.RadioButton();
            this.comboBoxProfiles = new System.Windows.Forms.ComboBox();
            this.radioETC = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxFull = new System.Windows.Forms.CheckBox();
            this.radioFloat = new System.Windows.Forms.RadioButton();
            this.radioBottomRight = new System.Windows.Forms.RadioButton();
            this.radioBottomLeft = new System.Windows.Forms.RadioButton();
            this.checkBoxTouchGuard = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAutoHide = new System.Windows.Forms.CheckBox();
            this.updownButtonSize = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.updownFontSize = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownOpacity = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownOnCursorOpacity = new System.Windows.Forms.NumericUpDown();
            this.labelOCO = new System.Windows.Forms.Label();
            this.ucColorChoice1 = new TouchKeyboard.ucColorChoice();
            this.ucColorChoiceForeColor = new TouchKeyboard.ucColorChoice();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownButtonSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnCursorOpacity)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButtonSelectProfile);
            this.groupBox1.Controls.Add(this.comboBoxProfiles);
            this.groupBox1.Controls.Add(this.radioETC);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButtonSelectProfile
            // 
            resources.ApplyResources(this.radioButtonSelectProfile, "radioButtonSelectProfile");
            this.radioButtonSelectProfile.Name = "radioButtonSelectProfile";
            this.radioButtonSelectProfile.UseVisualStyleBackColor = true;
            this.radioButtonSelectProfile.CheckedChanged += new System.EventHandler(this.radioButtonSelectProfile_CheckedChanged);
            // 
            // comboBoxProfiles
            // 
            resources.ApplyResources(this.comboBoxProfiles, "comboBoxProfiles");
            this.comboBoxProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfiles.FormattingEnabled = true;
            this.comboBoxProfiles.Name = "comboBoxProfiles";
            this.comboBoxProfiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfiles_SelectedIndexChanged);
            this.comboBoxProfiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.comboBoxProfiles_MouseDoubleClick);
            // 
            // radioETC
            // 
            resources.ApplyResources(this.radioETC, "radioETC");
            this.radioETC.Name = "radioETC";
            this.radioETC.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.checkBoxFull);
            this.groupBox2.Controls.Add(this.radioFloat);
            this.groupBox2.Controls.Add(this.radioBottomRight);
            this.groupBox2.Controls.Add(this.radioBottomLeft);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxFull
            // 
            resources.ApplyResources(this.checkBoxFull, "checkBoxFull");
            this.checkBoxFull.Name = "checkBoxFull";
            this.checkBoxFull.UseVisualStyleBackColor = true;
            // 
            // radioFloat
            // 
            resources.ApplyResources(this.radioFloat, "radioFloat");
            this.radioFloat.Name = "radioFloat";
            this.radioFloat.UseVisualStyleBackColor = true;
            this.radioFloat.CheckedChanged += new System.EventHandler(this.radioFloat_CheckedChanged);
            // 
            // radioBottomRight
            // 
            resources.ApplyResources(this.radioBottomRight, "radioBottomRight");
            this.radioBottomRight.Name = "radioBottomRight";
            this.radioBottomRight.UseVisualStyleBackColor = true;
            // 
            // radioBottomLeft
            // 
            resources.ApplyResources(this.radioBottomLeft, "radioBottomLeft");
            this.radioBottomLeft.Checked = true;
            this.radioBottomLeft.Name = "radioBottomLeft";
            this.radioBottomLeft.TabStop = true;
            this.radioBottomLeft.UseVisualStyleBackColor = true;
            // 
            // checkBoxTouchGuard
            // 
            resources.ApplyResources(this.checkBoxTouchGuard, "checkBoxTouchGuard");
            this.checkBoxTouchGuard.Name = "checkBoxTouchGuard";
            this.checkBoxTouchGuard.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBoxAutoHide
            // 
            resources.ApplyResources(this.checkBoxAutoHide, "checkBoxAutoHide");
            this.checkBoxAutoHide.Checked = true;
            this.checkBoxAutoHide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoHide.Name = "checkBoxAutoHide";
            this.checkBoxAutoHide.UseVisualStyleBackColor = true;
            this.checkBoxAutoHide.CheckedChanged += new System.EventHandler(this.checkBoxAutoHide_CheckedChanged);
            // 
            // updownButtonSize
            // 
            resources.ApplyResources(this.updownButtonSize, "updownButtonSize");
            this.updownButtonSize.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.updownButtonSize.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.updownButtonSize.Name = "updownButtonSize";
            this.updownButtonSize.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // updownFontSize
            // 
            resources.ApplyResources(this.updownFontSize, "updownFontSize");
            this.updownFontSize.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.updownFontSize.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.updownFontSize.Name = "updownFontSize";
            this.updownFontSize.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // numericUpDownOpacity
            // 
            resources.ApplyResources(this.numericUpDownOpacity, "numericUpDownOpacity");
            this.numericUpDownOpacity.DecimalPlaces = 1;
            this.numericUpDownOpacity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownOpacity.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOpacity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownOpacity.Name = "numericUpDownOpacity";
            this.numericUpDownOpacity.Value = new decimal(new int[] {
            7,
            0,
            0,
            65536});
            // 
            // numericUpDownOnCursorOpacity
            // 
            resources.ApplyResources(this.numericUpDownOnCursorOpacity, "numericUpDownOnCursorOpacity");
            this.numericUpDownOnCursorOpacity.DecimalPlaces = 1;
            this.numericUpDownOnCursorOpacity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownOnCursorOpacity.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOnCursorOpacity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownOnCursorOpacity.Name = "numericUpDownOnCursorOpacity";
            this.numericUpDownOnCursorOpacity.Value = new decimal(new int[] {
            7,
            0,
            0,
            65536});
            // 
            // labelOCO
            // 
            resources.ApplyResources(this.labelOCO, "labelOCO");
            this.labelOCO.Name = "labelOCO";
            // 
            // ucColorChoice1
            // 
            resources.ApplyResources(this.ucColorChoice1, "ucColorChoice1");
            this.ucColorChoice1.BackColor = System.Drawing.SystemColors.Control;
            this.ucColorChoice1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucColorChoice1.Color = System.Drawing.SystemColors.Control;
            this.ucColorChoice1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucColorChoice1.Name = "ucColorChoice1";
            // 
            // ucColorChoiceForeColor
            // 
            resources.ApplyResources(this.ucColorChoiceForeColor, "ucColorChoiceForeColor");
            this.ucColorChoiceForeColor.BackColor = System.Drawing.SystemColors.ControlText;
            this.ucColorChoiceForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucColorChoiceForeColor.Color = System.Drawing.SystemColors.ControlText;
            this.ucColorChoiceForeColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucColorChoiceForeColor.Name = "ucColorChoiceForeColor";
            // 
            // SettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDownOnCursorOpacity);
            this.Controls.Add(this.labelOCO);
            this.Controls.Add(this.numericUpDownOpacity);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.updownFontSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.updownButtonSize);
            this.Controls.Add(this.checkBoxAutoHide);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucColorChoice1);
            this.Controls.Add(this.ucColorChoiceForeColor);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxTouchGuard);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownButtonSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnCursorOpacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioETC;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxFull;
        private System.Windows.Forms.RadioButton radioFloat;
        private System.Windows.Forms.RadioButton radioBottomRight;
        private System.Windows.Forms.RadioButton radioBottomLeft;
        private System.Windows.Forms.CheckBox checkBoxTouchGuard;
        private System.Windows.Forms.Button buttonOK;
        private ucColorChoice ucColorChoiceForeColor;
        private ucColorChoice ucColorChoice1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAutoHide;
        private System.Windows.Forms.NumericUpDown updownButtonSize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown updownFontSize;
        private System.Windows.Forms.ComboBox comboBoxProfiles;
        private System.Windows.Forms.RadioButton radioButtonSelectProfile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownOpacity;
        private System.Windows.Forms.NumericUpDown numericUpDownOnCursorOpacity;
        private System.Windows.Forms.Label labelOCO;
    }
}
