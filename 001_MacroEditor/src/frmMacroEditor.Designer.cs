using System;
using System.Drawing;
using System.Windows.Forms;

namespace MacroEditor
{
	partial class frmMacroEditor
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBoxMacro1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelMacro2;
		private System.Windows.Forms.TextBox textBoxMacro2;
		private System.Windows.Forms.RadioButton radioType0;
		private System.Windows.Forms.RadioButton radioType1;
		private System.Windows.Forms.RadioButton radioType2;
		private System.Windows.Forms.RadioButton radioType3;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxCaption;
		private System.Windows.Forms.TextBox textBoxImage;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDownWidth;
		private System.Windows.Forms.NumericUpDown numericUpDownHeight;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxOut;
		private System.Windows.Forms.Button buttonClear1;
		private System.Windows.Forms.Button buttonClear2;
		private System.Windows.Forms.RadioButton radioType5;
		private System.Windows.Forms.RadioButton radioType4;
		private System.Windows.Forms.Button buttonMacroOption1;
		private System.Windows.Forms.Button buttonMacroOption2;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuTab;
		private System.Windows.Forms.ToolStripMenuItem menuPrintScreen;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMacroEditor));
			this.textBoxMacro1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelMacro2 = new System.Windows.Forms.Label();
			this.textBoxMacro2 = new System.Windows.Forms.TextBox();
			this.radioType0 = new System.Windows.Forms.RadioButton();
			this.radioType1 = new System.Windows.Forms.RadioButton();
			this.radioType2 = new System.Windows.Forms.RadioButton();
			this.radioType3 = new System.Windows.Forms.RadioButton();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxCaption = new System.Windows.Forms.TextBox();
			this.textBoxImage = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxOut = new System.Windows.Forms.TextBox();
			this.buttonClear1 = new System.Windows.Forms.Button();
			this.buttonClear2 = new System.Windows.Forms.Button();
			this.radioType5 = new System.Windows.Forms.RadioButton();
			this.radioType4 = new System.Windows.Forms.RadioButton();
			this.buttonMacroOption1 = new System.Windows.Forms.Button();
			this.buttonMacroOption2 = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuTab = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPrintScreen = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxMacro1
			// 
			resources.ApplyResources(this.textBoxMacro1, "textBoxMacro1");
			this.textBoxMacro1.Name = "textBoxMacro1";
			this.textBoxMacro1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Macro_KeyDown);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// labelMacro2
			// 
			resources.ApplyResources(this.labelMacro2, "labelMacro2");
			this.labelMacro2.Name = "labelMacro2";
			// 
			// textBoxMacro2
			// 
			resources.ApplyResources(this.textBoxMacro2, "textBoxMacro2");
			this.textBoxMacro2.Name = "textBoxMacro2";
			this.textBoxMacro2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Macro_KeyDown);
			// 
			// radioType0
			// 
			resources.ApplyResources(this.radioType0, "radioType0");
			this.radioType0.Checked = true;
			this.radioType0.Name = "radioType0";
			this.radioType0.TabStop = true;
			this.radioType0.UseVisualStyleBackColor = true;
			this.radioType0.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// radioType1
			// 
			resources.ApplyResources(this.radioType1, "radioType1");
			this.radioType1.Name = "radioType1";
			this.radioType1.UseVisualStyleBackColor = true;
			this.radioType1.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// radioType2
			// 
			resources.ApplyResources(this.radioType2, "radioType2");
			this.radioType2.Name = "radioType2";
			this.radioType2.UseVisualStyleBackColor = true;
			this.radioType2.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// radioType3
			// 
			resources.ApplyResources(this.radioType3, "radioType3");
			this.radioType3.Name = "radioType3";
			this.radioType3.UseVisualStyleBackColor = true;
			this.radioType3.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textBoxCaption
			// 
			resources.ApplyResources(this.textBoxCaption, "textBoxCaption");
			this.textBoxCaption.Name = "textBoxCaption";
			// 
			// textBoxImage
			// 
			resources.ApplyResources(this.textBoxImage, "textBoxImage");
			this.textBoxImage.Name = "textBoxImage";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// numericUpDownWidth
			// 
			resources.ApplyResources(this.numericUpDownWidth, "numericUpDownWidth");
			this.numericUpDownWidth.Name = "numericUpDownWidth";
			this.numericUpDownWidth.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// numericUpDownHeight
			// 
			resources.ApplyResources(this.numericUpDownHeight, "numericUpDownHeight");
			this.numericUpDownHeight.Maximum = new decimal(new int[] {
			9,
			0,
			0,
			0});
			this.numericUpDownHeight.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDownHeight.Name = "numericUpDownHeight";
			this.numericUpDownHeight.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// textBoxOut
			// 
			resources.ApplyResources(this.textBoxOut, "textBoxOut");
			this.textBoxOut.Name = "textBoxOut";
			// 
			// buttonClear1
			// 
			resources.ApplyResources(this.buttonClear1, "buttonClear1");
			this.buttonClear1.Name = "buttonClear1";
			this.buttonClear1.UseVisualStyleBackColor = true;
			this.buttonClear1.Click += new System.EventHandler(this.ButtonClear1_Click);
			// 
			// buttonClear2
			// 
			resources.ApplyResources(this.buttonClear2, "buttonClear2");
			this.buttonClear2.Name = "buttonClear2";
			this.buttonClear2.UseVisualStyleBackColor = true;
			this.buttonClear2.Click += new System.EventHandler(this.ButtonClear2_Click);
			// 
			// radioType5
			// 
			resources.ApplyResources(this.radioType5, "radioType5");
			this.radioType5.Name = "radioType5";
			this.radioType5.UseVisualStyleBackColor = true;
			this.radioType5.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// radioType4
			// 
			resources.ApplyResources(this.radioType4, "radioType4");
			this.radioType4.Name = "radioType4";
			this.radioType4.UseVisualStyleBackColor = true;
			this.radioType4.CheckedChanged += new System.EventHandler(this.RadioType_CheckedChanged);
			// 
			// buttonMacroOption1
			// 
			resources.ApplyResources(this.buttonMacroOption1, "buttonMacroOption1");
			this.buttonMacroOption1.Name = "buttonMacroOption1";
			this.buttonMacroOption1.UseVisualStyleBackColor = true;
			this.buttonMacroOption1.Click += new System.EventHandler(this.ButtonMacroOption1_Click);
			// 
			// buttonMacroOption2
			// 
			resources.ApplyResources(this.buttonMacroOption2, "buttonMacroOption2");
			this.buttonMacroOption2.Name = "buttonMacroOption2";
			this.buttonMacroOption2.UseVisualStyleBackColor = true;
			this.buttonMacroOption2.Click += new System.EventHandler(this.ButtonMacroOption2_Click);
			// 
			// contextMenuStrip1
			// 
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuTab,
			this.menuPrintScreen});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			// 
			// menuTab
			// 
			resources.ApplyResources(this.menuTab, "menuTab");
			this.menuTab.Name = "menuTab";
			this.menuTab.Click += new System.EventHandler(this.MenuTab_Click);
			// 
			// menuPrintScreen
			// 
			resources.ApplyResources(this.menuPrintScreen, "menuPrintScreen");
			this.menuPrintScreen.Name = "menuPrintScreen";
			this.menuPrintScreen.Click += new System.EventHandler(this.MenuPrintScreen_Click);
			// 
			// frmMacroEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonMacroOption2);
			this.Controls.Add(this.buttonMacroOption1);
			this.Controls.Add(this.radioType5);
			this.Controls.Add(this.radioType4);
			this.Controls.Add(this.buttonClear2);
			this.Controls.Add(this.buttonClear1);
			this.Controls.Add(this.textBoxOut);
			this.Controls.Add(this.numericUpDownHeight);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.numericUpDownWidth);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBoxImage);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxCaption);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.radioType3);
			this.Controls.Add(this.radioType2);
			this.Controls.Add(this.radioType1);
			this.Controls.Add(this.radioType0);
			this.Controls.Add(this.textBoxMacro2);
			this.Controls.Add(this.labelMacro2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxMacro1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMacroEditor";
			this.Load += new System.EventHandler(this.FrmMacroEditor_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
