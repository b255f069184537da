/*
 * Builds text lines that each describe one key macro: the user presses keys into one or two
 * capture boxes, chooses a macro type, and each Add appends a comma-separated line to the output
 * box. Each capture box keeps its last KeyEventArgs in Tag, set by a key press or a context-menu
 * choice and cleared by its Clear button. GetMacro turns those stored keys into press and release
 * codes, and the type decides whether releases are added and whether a second macro follows.
 */
using System;
using System.Windows.Forms;

namespace MacroEditor
{
	public partial class frmMacroEditor : Form
	{
		public frmMacroEditor()
		{
			InitializeComponent();
		}
		
		void Macro_KeyDown(object sender, KeyEventArgs e)
		{
			string modtxt = "";
			if ((e.Modifiers & Keys.Alt) == Keys.Alt)
				modtxt = modtxt + "Alt" + " + ";
			if ((e.Modifiers & Keys.Shift) == Keys.Shift)
				modtxt = modtxt + "Shift" + " + ";
			if ((e.Modifiers & Keys.Control) == Keys.Control)
				modtxt = modtxt + "Ctrl" + " + ";
			
			if (e.KeyCode == Keys.Menu)
				((TextBox)sender).Text = "Alt";
			else if (e.KeyCode == Keys.ShiftKey)
				((TextBox)sender).Text = "Shft";
			else if (e.KeyCode == Keys.ControlKey)
				((TextBox)sender).Text = "Ctrl";
			else
				((TextBox)sender).Text = modtxt + e.KeyCode.ToString();
			
			// Keeps the key from being typed into the box, so the box shows only the label built
			// above.
			e.SuppressKeyPress = true;
			((TextBox)sender).Tag = e;
		}
		
		void FrmMacroEditor_Load(object sender, EventArgs e)
		{
			
		}
		
		void RadioType_CheckedChanged(object sender, EventArgs e)
		{
			// Only types 2 and 3 use a second macro, so the second box and its buttons are shown
			// only for them.
			if (radioType2.Checked || radioType3.Checked)
			{
				textBoxMacro2.Visible = true;
				labelMacro2.Visible = true;
				buttonClear2.Visible = true;
				buttonMacroOption2.Visible = true;
			}
			else
			{
				textBoxMacro2.Visible = false;
				labelMacro2.Visible = false;
				buttonMacroOption2.Visible = false;
				buttonClear2.Visible = false;
			}
		}
		
		void ButtonAdd_Click(object sender, EventArgs e)
		{
			// Writes caption, image, type, macro, width and height, in that order, as one line.
			textBoxOut.AppendText(string.Format("{0},{1},{2},{3},{4},{5}\r\n", GetCaption(), textBoxImage.Text, GetSelectedType().ToString(), GetMacro(), numericUpDownWidth.Value, numericUpDownHeight.Value));
		}
		
		string GetCaption()
		{
			// With no caption and no image, the first macro's label is used as the caption.
			if (textBoxCaption.Text == "" && textBoxImage.Text == "")
				return textBoxMacro1.Text;
			
			return textBoxCaption.Text;
		}
		
		/// <summary>
		/// Emits " +code" presses for Alt, Shift, Ctrl, then the main key, and for every type but 1
		/// also emits " -code" releases in reverse order; for example Ctrl+C gives "+17 +67 -67
		/// -17". Tag must hold a KeyEventArgs.
		/// </summary>
		string GetMacroParts(TextBox macroTextBox, int type)
		{
			string result = "";
			KeyEventArgs macro = (KeyEventArgs)macroTextBox.Tag;
			if ((macro.Modifiers & Keys.Alt) == Keys.Alt)
				result = result + " +" + (int)Keys.Menu;
			if ((macro.Modifiers & Keys.Shift) == Keys.Shift)
				result = result + " +" + (int)Keys.ShiftKey;
			if ((macro.Modifiers & Keys.Control) == Keys.Control)
				result = result + " +" + (int)Keys.ControlKey;
			if (macro.KeyCode != Keys.Menu && macro.KeyCode != Keys.ShiftKey && macro.KeyCode != Keys.ControlKey)
				result = result + " +" + (int)macro.KeyCode;
			
			if (type != 1)
			{
				if (macro.KeyCode != Keys.Menu && macro.KeyCode != Keys.ShiftKey && macro.KeyCode != Keys.ControlKey)
					result = result + " -" + (int)macro.KeyCode;
				if ((macro.Modifiers & Keys.Control) == Keys.Control)
					result = result + " -" + (int)Keys.ControlKey;
				if ((macro.Modifiers & Keys.Shift) == Keys.Shift)
					result = result + " -" + (int)Keys.ShiftKey;
				if ((macro.Modifiers & Keys.Alt) == Keys.Alt)
					result = result + " -" + (int)Keys.Menu;
			}
			
			return result.Trim();
		}
		
		string GetMacro()
		{
			string macro = "";
			int type = GetSelectedType();
			if (textBoxMacro1.Tag != null)
				macro = GetMacroParts(textBoxMacro1, type);
			
			// A "/" always separates the two macros for types 2 and 3, even when the second box is
			// empty.
			if (type == 2 || type == 3)
			{
				if (textBoxMacro2.Tag != null)
					macro = macro + "/" + GetMacroParts(textBoxMacro2, type);
				else
					macro += "/";
			}
			
			return macro.Trim();
		}
		
		int GetSelectedType()
		{
			if (radioType0.Checked == true)
				return 0;
			if (radioType1.Checked == true)
				return 1;
			if (radioType2.Checked == true)
				return 2;
			if (radioType3.Checked == true)
				return 3;
			if (radioType4.Checked == true)
				return 4;
			if (radioType5.Checked == true)
				return 5;
			
			// Falls back to type 0 if no button is checked.
			return 0;
		}
		
		void ButtonClear1_Click(object sender, EventArgs e)
		{
			textBoxMacro1.Text = "";
			// A null Tag makes GetMacro skip this box.
			textBoxMacro1.Tag = null;
		}
		
		void ButtonClear2_Click(object sender, EventArgs e)
		{
			textBoxMacro2.Text = "";
			textBoxMacro2.Tag = null;
		}
		
		void ButtonMacroOption1_Click(object sender, EventArgs e)
		{
			// The menu's Tag records which box its items will fill.
			contextMenuStrip1.Tag = textBoxMacro1;
			contextMenuStrip1.Show(Cursor.Position);
		}
		
		void ButtonMacroOption2_Click(object sender, EventArgs e)
		{
			contextMenuStrip1.Tag = textBoxMacro2;
			contextMenuStrip1.Show(Cursor.Position);
		}
		
		void MenuTab_Click(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)contextMenuStrip1.Tag;
			
			textBox.Text = "Tab";
			// A KeyEventArgs built from Tab alone carries no modifiers, so the macro is just the
			// Tab press and release.
			textBox.Tag = new KeyEventArgs(Keys.Tab);
		}
		
		void MenuPrintScreen_Click(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)contextMenuStrip1.Tag;
			
			textBox.Text = "PrintScreen";
			textBox.Tag = new KeyEventArgs(Keys.PrintScreen);
		}
	}
}
