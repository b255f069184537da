/*
 * Edits a touch keyboard layout through a preview control and a settings panel for the button
 * currently selected in it. When the preview reports a new active button, its caption, background,
 * border, size, type and up to five hotkeys are copied into the controls with _nowRead set, so the
 * change handlers they fire do not echo the values back. Every later user edit goes through
 * updateMacro, which rebuilds one comma-separated line from the controls, hands it to the preview
 * and sets _dirtyFlag. New, Open and closing the form all go through saveCheck, which asks to save
 * while that flag is set and lets the action continue only once it is clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MacroEditor2.Properties;
using TouchKeyboard;

namespace MacroEditor2
{
	public class frmMain : System.Windows.Forms.Form
	{
		#region フォームコード
		/// <summary>
		/// The five hotkey editors in fixed order: index 0 takes the button's first macro, and
		/// toMacroLine joins the visible ones in this same order.
		/// </summary>
		private ucHotkeys[] hotkeyinputs;
		/// <summary>
		/// Set while the active button is loaded into the controls; updateMacro and
		/// updownSize_ValueChanged return early while it is true.
		/// </summary>
		private bool _nowRead;
		/// <summary>
		/// Unsaved-changes flag: set by edits, cleared by a completed save, a successful open, or
		/// "No" in saveCheck.
		/// </summary>
		private bool _dirtyFlag;
		private int _baseButtonSize = 48;

		public frmMain()
		{
			InitializeComponent();
			ucMacroPreview1.OnChangeColumnCount += new ucMacroPreview.OnChangeColumnCountHandler(ucMacroPreview1_OnChangeColumnCount);
			ucMacroPreview1.OnChangeActiveButton += new ucMacroPreview.OnChangeActiveButtonHandler(ucMacroPreview1_OnChangeActiveButton);

			hotkeyinputs = new ucHotkeys[5];
			hotkeyinputs[0] = ucHotkeys1;
			hotkeyinputs[1] = ucHotkeys2;
			hotkeyinputs[2] = ucHotkeys3;
			hotkeyinputs[3] = ucHotkeys4;
			hotkeyinputs[4] = ucHotkeys5;

			foreach (ucHotkeys hk in hotkeyinputs)
			{
				hk.OnMacroChange += new ucHotkeys.MacroChangeEventHandler(this.h_OnMacroChange);
			}

			saveFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
			// Puts the process's current directory back after the dialog closes.
			saveFileDialog1.RestoreDirectory = true;
		}

		private void ucMacroPreview1_OnChangeActiveButton(KeyMacro newMacro)
		{
			// With no active button the whole settings panel is disabled.
			if( newMacro == null )
			{
				groupBoxSettings.Enabled = false;
				return;
			}

			// Without this guard each assignment below would fire its change handler, push a
			// half-loaded line back into the preview and mark the layout dirty.
			this._nowRead = true;
			groupBoxSettings.Enabled = true;
			textBoxCaption.Text = newMacro.Caption;
			if (newMacro.ImageFile != "")
			{
				// The colour is cleared before the image is set, because the colour box's
				// TextChanged handler empties a non-empty image box.
				textBoxBackColor.Text = "";
				textBoxImage.Text = newMacro.ImageFile;
				radioButtonImage.Checked = true;
			}
			else if (newMacro.BackColor != Color.Transparent)
			{
				radioButtonBackColor.Checked = true;
				// Rebuilding through FromArgb drops the known-colour name, so ToHtml gives the
				// "#RRGGBB" form (e.g. "#FF0000" rather than "Red"), which passes the hex check in
				// textBoxBackColor_Validating.
				textBoxBackColor.Text = ColorTranslator.ToHtml(Color.FromArgb(newMacro.BackColor.ToArgb()));
			}
			else
			{
				radioButtonBackColor.Checked = true;
				textBoxBackColor.Text = "";
			}
			checkBoxHideBorder.Checked = newMacro.HideLine;
			updownWidth.Value = newMacro.Width;
			updownHeight.Value = newMacro.Height;

			// Selects the first item whose text starts with the numeric key type, e.g. type 2
			// selects the item beginning "2". toMacroLine writes SelectedIndex back as the type,
			// so item order and type numbers line up.
			comboBoxType.SelectedIndex = comboBoxType.FindString( ((int)newMacro.KeyType).ToString() );

			int mIndex = 0;
			foreach (Macro m in newMacro.Macros)
			{
				// Types 1 and 7 keep their keys in HoldMacro and all others in Macro; toMacroLine
				// reads the same property.
				if (comboBoxType.SelectedIndex == 1 || comboBoxType.SelectedIndex == 7)
					hotkeyinputs[mIndex++].HoldMacro = m.ToString();
				else
					hotkeyinputs[mIndex++].Macro = m.ToString();
			}
			this._nowRead = false;
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// The shared button size replaces the default of 48. Assigning updownSize fires
			// updownSize_ValueChanged, which also sets the preview's ButtonSize.
			_baseButtonSize = TouchKeyboard.Setting.Instance.ButtonSize;
			updownSize.Value = _baseButtonSize;
			ucMacroPreview1.ButtonSizeBase = _baseButtonSize;
		}

		private void ucMacroPreview1_OnChangeColumnCount(int newColumns)
		{
			// Assigning the value fires updownColumns_ValueChanged, which writes the same count
			// back to the preview.
			updownColumns.Value = newColumns;
			_dirtyFlag = true;
		}

		private void updownColumns_ValueChanged(object sender, System.EventArgs e)
		{
			ucMacroPreview1.Columns = (int)(updownColumns.Value);
			_dirtyFlag = true;
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Hidden for every type except 8, which shows it in place of the hotkey editors.
			ucSwithTo.Visible = false;
			switch(comboBoxType.SelectedIndex )
			{
				// Single-key types: only the first editor is shown.
				case 0:
				case 1:
				case 4:
				case 5:
				case 7:
					setMacroEditor(0, true, "Hotkey");
					setMacroEditor(1, false, "Hotkey");
					setMacroEditor(2, false, "Hotkey");
					setMacroEditor(3, false, "Hotkey");
					setMacroEditor(4, false, "Hotkey");
					break;
				case 2:
					setMacroEditor(0, true, "Hotkey(Up)");
					setMacroEditor(1, true, "Hotkey(Down)");
					setMacroEditor(2, false, "Hotkey");
					setMacroEditor(3, false, "Hotkey");
					setMacroEditor(4, false, "Hotkey");
					break;
				case 3:
					setMacroEditor(0, true, "Hotkey(Left)");
					setMacroEditor(1, true, "Hotkey(Right)");
					setMacroEditor(2, false, "Hotkey");
					setMacroEditor(3, false, "Hotkey");
					setMacroEditor(4, false, "Hotkey");
					break;
				case 6:
					setMacroEditor(0, true, "Hotkey(Push)");
					setMacroEditor(1, true, "Hotkey(Left)");
					setMacroEditor(2, true, "Hotkey(Up)");
					setMacroEditor(3, true, "Hotkey(Right)");
					setMacroEditor(4, true, "Hotkey(Down)");
					break;
				case 8:
					setMacroEditor(0, false, "Hotkey(Push)");
					setMacroEditor(1, false, "Hotkey(Left)");
					setMacroEditor(2, false, "Hotkey(Up)");
					setMacroEditor(3, false, "Hotkey(Right)");
					setMacroEditor(4, false, "Hotkey(Down)");
					ucSwithTo.Visible = true;
					break;
			}
			// Visibility decides which editors toMacroLine includes, so the line is rebuilt after
			// the layout changes; while a button is loading, _nowRead suppresses this.
			updateMacro();
		}

		private void setMacroEditor(int index, bool enabled, string title)
		{
			this.hotkeyinputs[index].Visible = enabled;
			this.hotkeyinputs[index].Text = title;
		}

		private string toMacroLine()
		{
			string back = "";

			if (radioButtonBackColor.Checked)
			{
				back = textBoxBackColor.Text;
			}
			else
			{
				back = textBoxImage.Text;
			}
			if (checkBoxHideBorder.Checked)
			{
				back = "!" + back;
			}

			int keytype = comboBoxType.SelectedIndex;
			string keys = "";
			// Hidden editors are skipped, so type 8 gets an empty key field and type 6 gets five
			// keys.
			foreach (ucHotkeys hk in hotkeyinputs)
			{
				if (hk.Visible)
				{
					if (keytype == 1 || keytype == 7) {
						keys += hk.HoldMacro + "/";
					} else {
						keys += hk.Macro + "/";
					}
				}
			}
			// Drops the trailing slash, e.g. "K1/K2/" becomes "K1/K2".
			if (keys.Length > 0)
			{
				keys = keys.Substring(0,keys.Length-1);
			}

			// Caption "A", colour "#FF0000" with a hidden border, type 2, keys K1 and K2, and size
			// 1×1 give "A,!#FF0000,2,K1/K2,1,1".
			return string.Format(
				"{0},{1},{2},{3},{4},{5}",
				textBoxCaption.Text,
				back,
				keytype,
				keys,
				this.updownWidth.Value,
				this.updownHeight.Value
			);
		}

		private void updateMacro()
		{
			// Nothing is selected while the settings are disabled (Mono still validates their boxes).
			if( _nowRead || !groupBoxSettings.Enabled ) return;
			// The only path from the settings controls to the preview's active button.
			ucMacroPreview1.SetNewMacro( toMacroLine(), true );
			_dirtyFlag = true;
		}

		private void updownWidth_ValueChanged(object sender, System.EventArgs e)
		{
			updateMacro();
		}

		private void updownHeight_ValueChanged(object sender, System.EventArgs e)
		{
			updateMacro();
		}

		private void textBoxCaption_TextChanged(object sender, System.EventArgs e)
		{
			updateMacro();
		}

		private void checkBoxHideBorder_TextChanged(object sender, System.EventArgs e)
		{
			updateMacro();
		}

		private void textBoxBackColor_TextChanged(object sender, System.EventArgs e)
		{
			// A colour and an image are exclusive: typing a colour clears the image and selects
			// the colour option.
			if (textBoxImage.Text != "")
			{
				textBoxImage.Text = "";
				radioButtonBackColor.Checked = true;
			}

			// Partial input such as "#12" is not pushed. An empty box is pushed, leaving the
			// button without a colour.
			if (textBoxBackColor.Text == "" || Regex.IsMatch(textBoxBackColor.Text, @"^#[0-9A-Fa-f]{6}$"))
			{
				updateMacro();
			}
		}

		private void textBoxImage_TextChanged(object sender, System.EventArgs e)
		{
			// Only clears the colour; the new path reaches the preview in textBoxImage_Validating,
			// not on each keystroke.
			if (textBoxImage.Text != "" && textBoxBackColor.Text != "")
			{
				textBoxBackColor.Text = "";
				radioButtonImage.Checked = true;
			}
		}

		private void checkBoxHideBorder_CheckedChanged(object sender, System.EventArgs e)
		{
			updateMacro();
		}

		private void h_OnMacroChange(object sender, ucHotkeys.MacroChangeEventArgs e)
		{
			updateMacro();
			// A button still carrying the default caption takes the caption offered by the hotkey
			// editor; that caption change fires updateMacro again.
			if (textBoxCaption.Text == "NewButton")
				textBoxCaption.Text = ((ucHotkeys)sender).Caption;
		}

		private void buttonAddButton_Click(object sender, System.EventArgs e)
		{
			ucMacroPreview1.InsertButton();
			_dirtyFlag = true;
		}

		private void buttonRemoveButton_Click(object sender, System.EventArgs e)
		{
			ucMacroPreview1.RemoveActiveButton();
			_dirtyFlag = true;
		}

		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			if (!saveCheck())
			{
				return;
			}
			if (openFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					// If this throws, the message is shown and _dirtyFlag keeps its previous
					// value.
					ucMacroPreview1.ReadKeymap(new KeymapFile(openFileDialog1.FileName));
					updownColumns.Value = ucMacroPreview1.Columns;
					updownSize.Value = ucMacroPreview1.ButtonSize;
					// Cleared last, because setting updownColumns fires
					// updownColumns_ValueChanged, which sets the flag.
					_dirtyFlag = false;
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
					{
						sw.Write(ucMacroPreview1.ToKeymapFormattedString());
						sw.Close();
						// Reached only after the write succeeded; an exception leaves the flag
						// set, so saveCheck still blocks.
						_dirtyFlag = false;
					}
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
		}

		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing is cancelled unless the layout was saved or its changes were discarded.
			e.Cancel = !saveCheck();
		}

		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			if (!saveCheck())
			{
				return;
			}
			ucMacroPreview1.Clear();
			updownColumns.Value = 2;
			updownSize.Value = 48;
			// Cleared last, because setting updownColumns sets the flag.
			_dirtyFlag = false;
		}

		private bool saveCheck()
		{
			if (_dirtyFlag)
			{
				// Cancel is the default button and leaves the flag set. Yes runs the save handler,
				// which clears the flag only if the save dialog is confirmed and the write
				// succeeds. No discards the changes by clearing the flag.
				switch (System.Windows.Forms.MessageBox.Show(this, Resources.変更されています保存しますか, Resources.保存確認, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button3))
				{
					case System.Windows.Forms.DialogResult.Cancel:
						break;
					case System.Windows.Forms.DialogResult.Yes:
						buttonSave.PerformClick();
						break;
					case System.Windows.Forms.DialogResult.No:
						_dirtyFlag = false;
						break;
					default:
						break;
				}
			}
			// True lets the caller proceed: nothing was unsaved, it was saved, or it was
			// discarded.
			return !_dirtyFlag;
		}

		private void updownSize_ValueChanged(object sender, EventArgs e)
		{
			// Resizes the preview without setting _dirtyFlag.
			if (_nowRead) return;
			ucMacroPreview1.ButtonSize = (int)updownSize.Value;
		}

		private void buttonColorSearch_Click(object sender, EventArgs e)
		{
			if (colorDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				radioButtonBackColor.Checked = true;
				// The image is cleared before the colour is set, because the image box's
				// TextChanged handler empties a non-empty colour box.
				textBoxImage.Text = "";
				textBoxBackColor.Text = ColorTranslator.ToHtml(Color.FromArgb(colorDialog.Color.ToArgb()));
			}
		}

		private void textBoxBackColor_Validating(object sender, CancelEventArgs e)
		{
			// Invalid text is cleared rather than kept; clearing fires TextChanged, which pushes
			// the empty colour to the preview.
			if (!Regex.IsMatch(textBoxBackColor.Text, @"^#[0-9A-Fa-f]{6}$"))
			{
				textBoxBackColor.Text = "";
			}
		}

		private void textBoxImage_Validating(object sender, CancelEventArgs e)
		{
			// Image paths are sent to the preview when the box loses focus.
			updateMacro();
		}

		private void buttonSearchImage_Click(object sender, EventArgs e)
		{
			string imageDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "image");
			if (Directory.Exists(imageDir))
			{
				openImageFileDialog.InitialDirectory = imageDir;
			}
			if (openImageFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				// Cleared before the path is written, because clearing the colour also empties the
				// image box when that box already holds text; clearing it reloads the button, so the
				// image option is chosen after it.
				textBoxBackColor.Text = "";
				radioButtonImage.Checked = true;
				string selectedDir = Path.GetDirectoryName(openImageFileDialog.FileName);
				// Files in the image folder or the startup folder are stored by name only, e.g.
				// StartupPath\image\a.png becomes "a.png"; files in any other folder keep the full
				// path.
				if (selectedDir == imageDir || selectedDir == System.Windows.Forms.Application.StartupPath)
				{
					textBoxImage.Text = Path.GetFileName(openImageFileDialog.FileName);
					updateMacro();
					return;
				}
				textBoxImage.Text = openImageFileDialog.FileName;
				updateMacro();
			}
		}
		#endregion

		#region フォームが記述するコード
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the layout and its active button; the form changes buttons only through this
		/// control's methods and properties.
		/// </summary>
		private ucMacroPreview ucMacroPreview1;
		private System.Windows.Forms.Button buttonAddButton;
		private System.Windows.Forms.NumericUpDown updownColumns;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonRemoveButton;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox textBoxImage;
		private System.Windows.Forms.Button buttonSearchImage;
		private System.Windows.Forms.TextBox textBoxBackColor;
		private System.Windows.Forms.TextBox textBoxCaption;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.NumericUpDown updownHeight;
		private System.Windows.Forms.NumericUpDown updownWidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private ucHotkeys ucHotkeys5;
		private ucHotkeys ucHotkeys4;
		private ucHotkeys ucHotkeys3;
		private ucHotkeys ucHotkeys2;
		private ucHotkeys ucHotkeys1;
		/// <summary>
		/// Shown only for key type 8.
		/// </summary>
		private ucSwithTo ucSwithTo;
		private System.Windows.Forms.CheckBox checkBoxHideBorder;
		private System.Windows.Forms.RadioButton radioButtonImage;
		private System.Windows.Forms.RadioButton radioButtonBackColor;
		private System.Windows.Forms.Button buttonColorSearch;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown updownSize;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton buttonNew;
		private System.Windows.Forms.ToolStripButton buttonOpen;
		private System.Windows.Forms.ToolStripButton buttonSave;
		private OpenFileDialog openFileDialog1;
		private SaveFileDialog saveFileDialog1;
		private OpenFileDialog openImageFileDialog;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose, not from the finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.buttonAddButton = new System.Windows.Forms.Button();
            this.updownColumns = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRemoveButton = new System.Windows.Forms.Button();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ucSwithTo = new MacroEditor2.ucSwithTo();
            this.ucHotkeys5 = new MacroEditor2.ucHotkeys();
            this.ucHotkeys4 = new MacroEditor2.ucHotkeys();
            this.ucHotkeys3 = new MacroEditor2.ucHotkeys();
            this.ucHotkeys2 = new MacroEditor2.ucHotkeys();
            this.ucHotkeys1 = new MacroEditor2.ucHotkeys();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonColorSearch = new System.Windows.Forms.Button();
            this.radioButtonImage = new System.Windows.Forms.RadioButton();
            this.radioButtonBackColor = new System.Windows.Forms.RadioButton();
            this.checkBoxHideBorder = new System.Windows.Forms.CheckBox();
            this.textBoxImage = new System.Windows.Forms.TextBox();
            this.buttonSearchImage = new System.Windows.Forms.Button();
            this.textBoxBackColor = new System.Windows.Forms.TextBox();
            this.textBoxCaption = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.updownHeight = new System.Windows.Forms.NumericUpDown();
            this.updownWidth = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.label5 = new System.Windows.Forms.Label();
            this.updownSize = new System.Windows.Forms.NumericUpDown();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.buttonNew = new System.Windows.Forms.ToolStripButton();
            this.buttonOpen = new System.Windows.Forms.ToolStripButton();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openImageFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ucMacroPreview1 = new MacroEditor2.ucMacroPreview();
            ((System.ComponentModel.ISupportInitialize)(this.updownColumns)).BeginInit();
            this.groupBoxSettings.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownSize)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAddButton
            // 
            resources.ApplyResources(this.buttonAddButton, "buttonAddButton");
            this.buttonAddButton.Name = "buttonAddButton";
            this.buttonAddButton.UseVisualStyleBackColor = true;
            this.buttonAddButton.Click += new System.EventHandler(this.buttonAddButton_Click);
            // 
            // updownColumns
            // 
            resources.ApplyResources(this.updownColumns, "updownColumns");
            this.updownColumns.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.updownColumns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownColumns.Name = "updownColumns";
            this.updownColumns.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.updownColumns.ValueChanged += new System.EventHandler(this.updownColumns_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonRemoveButton
            // 
            resources.ApplyResources(this.buttonRemoveButton, "buttonRemoveButton");
            this.buttonRemoveButton.Name = "buttonRemoveButton";
            this.buttonRemoveButton.UseVisualStyleBackColor = true;
            this.buttonRemoveButton.Click += new System.EventHandler(this.buttonRemoveButton_Click);
            // 
            // groupBoxSettings
            // 
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Controls.Add(this.groupBox4);
            this.groupBoxSettings.Controls.Add(this.groupBox3);
            this.groupBoxSettings.Controls.Add(this.groupBox2);
            this.groupBoxSettings.Controls.Add(this.updownHeight);
            this.groupBoxSettings.Controls.Add(this.updownWidth);
            this.groupBoxSettings.Controls.Add(this.label3);
            this.groupBoxSettings.Controls.Add(this.label2);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.TabStop = false;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.ucSwithTo);
            this.groupBox4.Controls.Add(this.ucHotkeys5);
            this.groupBox4.Controls.Add(this.ucHotkeys4);
            this.groupBox4.Controls.Add(this.ucHotkeys3);
            this.groupBox4.Controls.Add(this.ucHotkeys2);
            this.groupBox4.Controls.Add(this.ucHotkeys1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // ucSwithTo
            // 
            resources.ApplyResources(this.ucSwithTo, "ucSwithTo");
            this.ucSwithTo.Name = "ucSwithTo";
            // 
            // ucHotkeys5
            // 
            resources.ApplyResources(this.ucHotkeys5, "ucHotkeys5");
            this.ucHotkeys5.HoldMacro = "";
            this.ucHotkeys5.Macro = "";
            this.ucHotkeys5.Name = "ucHotkeys5";
            // 
            // ucHotkeys4
            // 
            resources.ApplyResources(this.ucHotkeys4, "ucHotkeys4");
            this.ucHotkeys4.HoldMacro = "";
            this.ucHotkeys4.Macro = "";
            this.ucHotkeys4.Name = "ucHotkeys4";
            // 
            // ucHotkeys3
            // 
            resources.ApplyResources(this.ucHotkeys3, "ucHotkeys3");
            this.ucHotkeys3.HoldMacro = "";
            this.ucHotkeys3.Macro = "";
            this.ucHotkeys3.Name = "ucHotkeys3";
            // 
            // ucHotkeys2
            // 
            resources.ApplyResources(this.ucHotkeys2, "ucHotkeys2");
            this.ucHotkeys2.HoldMacro = "";
            this.ucHotkeys2.Macro = "";
            this.ucHotkeys2.Name = "ucHotkeys2";
            // 
            // ucHotkeys1
            // 
            resources.ApplyResources(this.ucHotkeys1, "ucHotkeys1");
            this.ucHotkeys1.HoldMacro = "";
            this.ucHotkeys1.Macro = "";
            this.ucHotkeys1.Name = "ucHotkeys1";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.buttonColorSearch);
            this.groupBox3.Controls.Add(this.radioButtonImage);
            this.groupBox3.Controls.Add(this.radioButtonBackColor);
            this.groupBox3.Controls.Add(this.checkBoxHideBorder);
            this.groupBox3.Controls.Add(this.textBoxImage);
            this.groupBox3.Controls.Add(this.buttonSearchImage);
            this.groupBox3.Controls.Add(this.textBoxBackColor);
            this.groupBox3.Controls.Add(this.textBoxCaption);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // buttonColorSearch
            // 
            resources.ApplyResources(this.buttonColorSearch, "buttonColorSearch");
            this.buttonColorSearch.Name = "buttonColorSearch";
            this.buttonColorSearch.UseVisualStyleBackColor = true;
            this.buttonColorSearch.Click += new System.EventHandler(this.buttonColorSearch_Click);
            // 
            // radioButtonImage
            // 
            resources.ApplyResources(this.radioButtonImage, "radioButtonImage");
            this.radioButtonImage.Name = "radioButtonImage";
            this.radioButtonImage.UseVisualStyleBackColor = true;
            // 
            // radioButtonBackColor
            // 
            resources.ApplyResources(this.radioButtonBackColor, "radioButtonBackColor");
            this.radioButtonBackColor.Checked = true;
            this.radioButtonBackColor.Name = "radioButtonBackColor";
            this.radioButtonBackColor.TabStop = true;
            this.radioButtonBackColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideBorder
            // 
            resources.ApplyResources(this.checkBoxHideBorder, "checkBoxHideBorder");
            this.checkBoxHideBorder.Name = "checkBoxHideBorder";
            this.checkBoxHideBorder.UseVisualStyleBackColor = true;
            this.checkBoxHideBorder.CheckedChanged += new System.EventHandler(this.checkBoxHideBorder_CheckedChanged);
            this.checkBoxHideBorder.TextChanged += new System.EventHandler(this.checkBoxHideBorder_TextChanged);
            // 
            // textBoxImage
            // 
            resources.ApplyResources(this.textBoxImage, "textBoxImage");
            this.textBoxImage.Name = "textBoxImage";
            this.textBoxImage.TextChanged += new System.EventHandler(this.textBoxImage_TextChanged);
            this.textBoxImage.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxImage_Validating);
            // 
            // buttonSearchImage
            // 
            resources.ApplyResources(this.buttonSearchImage, "buttonSearchImage");
            this.buttonSearchImage.Name = "buttonSearchImage";
            this.buttonSearchImage.UseVisualStyleBackColor = true;
            this.buttonSearchImage.Click += new System.EventHandler(this.buttonSearchImage_Click);
            // 
            // textBoxBackColor
            // 
            resources.ApplyResources(this.textBoxBackColor, "textBoxBackColor");
            this.textBoxBackColor.Name = "textBoxBackColor";
            this.textBoxBackColor.TextChanged += new System.EventHandler(this.textBoxBackColor_TextChanged);
            this.textBoxBackColor.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxBackColor_Validating);
            // 
            // textBoxCaption
            // 
            resources.ApplyResources(this.textBoxCaption, "textBoxCaption");
            this.textBoxCaption.Name = "textBoxCaption";
            this.textBoxCaption.TextChanged += new System.EventHandler(this.textBoxCaption_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.comboBoxType);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // comboBoxType
            // 
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1"),
            resources.GetString("comboBoxType.Items2"),
            resources.GetString("comboBoxType.Items3"),
            resources.GetString("comboBoxType.Items4"),
            resources.GetString("comboBoxType.Items5"),
            resources.GetString("comboBoxType.Items6"),
            resources.GetString("comboBoxType.Items7"),
            resources.GetString("comboBoxType.Items8")});
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // updownHeight
            // 
            resources.ApplyResources(this.updownHeight, "updownHeight");
            this.updownHeight.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.updownHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownHeight.Name = "updownHeight";
            this.updownHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownHeight.ValueChanged += new System.EventHandler(this.updownHeight_ValueChanged);
            // 
            // updownWidth
            // 
            resources.ApplyResources(this.updownWidth, "updownWidth");
            this.updownWidth.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.updownWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownWidth.Name = "updownWidth";
            this.updownWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownWidth.ValueChanged += new System.EventHandler(this.updownWidth_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // updownSize
            // 
            resources.ApplyResources(this.updownSize, "updownSize");
            this.updownSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.updownSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownSize.Name = "updownSize";
            this.updownSize.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.updownSize.ValueChanged += new System.EventHandler(this.updownSize_ValueChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonNew,
            this.buttonOpen,
            this.buttonSave});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // buttonNew
            // 
            this.buttonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // openImageFileDialog
            // 
            resources.ApplyResources(this.openImageFileDialog, "openImageFileDialog");
            // 
            // ucMacroPreview1
            // 
            resources.ApplyResources(this.ucMacroPreview1, "ucMacroPreview1");
            this.ucMacroPreview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucMacroPreview1.ButtonSize = 48;
            this.ucMacroPreview1.Columns = 2;
            this.ucMacroPreview1.Name = "ucMacroPreview1";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.updownSize);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.buttonRemoveButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.updownColumns);
            this.Controls.Add(this.buttonAddButton);
            this.Controls.Add(this.ucMacroPreview1);
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.updownColumns)).EndInit();
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownSize)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
