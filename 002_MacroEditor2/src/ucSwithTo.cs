/*
 * Lays out a one-row field for naming the macro file that a button switches to: a "Switch To"
 * label, a text box and a "..." button, plus an open-file dialog limited to .txt macro files.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MacroEditor2 {
  /// <summary>
  /// ユーザーコントロール = ボタンに切り替わるマクロファイル指定
  /// </summary>
  public class ucSwithTo : UserControl {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button buttonSearch;
    private System.Windows.Forms.TextBox textBoxHotkeys;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.OpenFileDialog openFileDialog;

    /// <summary>コンストラクタ</summary>
    public ucSwithTo() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.buttonSearch = new System.Windows.Forms.Button();
      this.textBoxHotkeys = new System.Windows.Forms.TextBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.SuspendLayout();
      // 
      // buttonSearch
      // 
      this.buttonSearch.Location = new System.Drawing.Point(330, 0);
      this.buttonSearch.Name = "buttonSearch";
      this.buttonSearch.Size = new System.Drawing.Size(28, 19);
      this.buttonSearch.TabIndex = 22;
      this.buttonSearch.Text = "...";
      this.buttonSearch.UseVisualStyleBackColor = true;
      // 
      // textBoxHotkeys
      // 
      this.textBoxHotkeys.Location = new System.Drawing.Point(95, 0);
      this.textBoxHotkeys.Name = "textBoxHotkeys";
      this.textBoxHotkeys.Size = new System.Drawing.Size(229, 19);
      this.textBoxHotkeys.TabIndex = 24;
      // 
      // labelTitle
      // 
      this.labelTitle.AutoSize = true;
      this.labelTitle.Location = new System.Drawing.Point(3, 3);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(56, 12);
      this.labelTitle.TabIndex = 23;
      this.labelTitle.Text = "Switch To";
      // 
      // openFileDialog
      // 
      this.openFileDialog.Filter = "Macro File(*.txt)|*.txt";
      // 
      // ucSwithTo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.buttonSearch);
      this.Controls.Add(this.textBoxHotkeys);
      this.Controls.Add(this.labelTitle);
      this.Name = "ucSwithTo";
      this.Size = new System.Drawing.Size(361, 19);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
