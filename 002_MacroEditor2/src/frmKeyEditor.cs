using System.Windows.Forms;

namespace MacroEditor2 {
  /// <summary>
  /// ucHotkeys の「Key edit」メニューで開くダイアログ: ucKeyEdit でキーと修飾キーを選ぶ
  /// </summary>
  public class frmKeyEditor : Form {
    private ucKeyEdit ucKeyEdit1;
    private Button buttonOK;
    private Button buttonCancel;

    public frmKeyEditor() {
      InitializeComponent();
    }

    /// <summary>表示用のキー文字列 (例: "Shift + Ctrl + A")</summary>
    public string KeyText => ucKeyEdit1.KeyText;

    /// <summary>マクロコード (例: "+16 +17 +65 -65 -17 -16")</summary>
    public string MacroCode => ucKeyEdit1.MacroCode;

    private void InitializeComponent() {
      this.ucKeyEdit1 = new ucKeyEdit();
      this.buttonOK = new Button();
      this.buttonCancel = new Button();
      this.SuspendLayout();
      // 
      // ucKeyEdit1
      // 
      this.ucKeyEdit1.Location = new System.Drawing.Point(12, 12);
      this.ucKeyEdit1.Name = "ucKeyEdit1";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(126, 70);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(207, 70);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      // 
      // frmKeyEditor
      // 
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(294, 105);
      this.Controls.Add(this.ucKeyEdit1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmKeyEditor";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Key edit";
      this.ResumeLayout(false);
    }
  }
}
