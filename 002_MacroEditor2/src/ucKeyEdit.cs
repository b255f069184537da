/*
 * Lets the user choose a key combination, either by pressing it in the text box or by picking it
 * from a pop-up menu, and turns it into a macro code string through the Macro class. The choice
 * lives in four places: the three modifier check boxes, the text box's Text (the name shown), its
 * Tag (the macro code) and _lastKey (the bare key or a special string tag). Every input path
 * rewrites the Tag from _lastKey combined with the check boxes: a key press, a menu click or a
 * check-box toggle. MacroCode and KeyText therefore follow whichever input changed last. KeyText
 * is built from the boxes and Text on each read, while MacroCode only reads the stored Tag.
 */
using System;
using System.Windows.Forms;

namespace MacroEditor2 {
    public partial class ucKeyEdit : UserControl {
        /// <summary>
        /// Holds the last chosen key without modifiers. It is either a Keys value from a key press
        /// or a Keys menu item, or the string tag of a special menu item. updateTag branches on the
        /// runtime type, so only these two types may be stored here. Starting as Keys.None means
        /// that a box toggled before any key is picked builds the code from Keys.None plus that
        /// modifier.
        /// </summary>
        private Object _lastKey = Keys.None;

        /// <summary>
        /// Returns the macro code kept in the text box's Tag. The key-down handler, menu clicks and
        /// updateTag all rewrite it. Until one of them has run, it returns whatever the Tag held
        /// before.
        /// </summary>
        public string MacroCode => (string)textBoxKeyEdit.Tag;
        /// <summary>
        /// Builds the display text on each read from the check boxes and the key text. Modifiers
        /// always come out in Alt, Shift, Ctrl order, whatever order they were pressed in. For
        /// example, Ctrl and Shift checked with text "F5" gives "Shift + Ctrl + F5".
        /// </summary>
        public string KeyText {
            get {
                var res = "";
                if (checkBoxALT.Checked) {
                    res += "Alt + ";
                }
                if (checkBoxSHIFT.Checked) {
                    res += "Shift + ";
                }
                if (checkBoxCTRL.Checked) {
                    res += "Ctrl + ";
                }
                if (textBoxKeyEdit.Text != "") {
                    res += textBoxKeyEdit.Text;
                }
                else {
                    // With no key text, the trailing " + " (three characters) is cut off, so Alt
                    // and Ctrl alone give "Alt + Ctrl" rather than "Alt + Ctrl + ". With no
                    // modifiers checked, res is empty and stays "".
                    if (res.Length>1) { res = res.Substring(0, res.Length-3); }
                    
                }
                return res;
            }
        }

        /// <summary>
        /// Builds the key menu: twelve top-level groups, then leaf items attached to them through
        /// Items[n]. The group Add calls must therefore run first and keep this order. Inserting or
        /// moving a group shifts every later index, and its leaves would land in the wrong submenu.
        /// </summary>
        public ucKeyEdit() {
            InitializeComponent();

            //キーメニュー作成
            #region キーメニュー作成
            contextMenuStripKeys.Items.Add(addRootMenu("A-E"));
            contextMenuStripKeys.Items.Add(addRootMenu("F-J"));
            contextMenuStripKeys.Items.Add(addRootMenu("K-O"));
            contextMenuStripKeys.Items.Add(addRootMenu("P-U"));
            contextMenuStripKeys.Items.Add(addRootMenu("V-Z"));
            contextMenuStripKeys.Items.Add(addRootMenu("0-9"));
            contextMenuStripKeys.Items.Add(addRootMenu("Other 1"));
            contextMenuStripKeys.Items.Add(addRootMenu("Other 2"));
            contextMenuStripKeys.Items.Add(addRootMenu("Fuction"));
            // Group index 9 holds the IME key as a Keys value and one entry tagged with the string
            // "t", which takes the special-event path when clicked.
            contextMenuStripKeys.Items.Add(addRootMenu("Special"));
            contextMenuStripKeys.Items.Add(addRootMenu("10Keys"));
            // Group index 11 mixes mouse buttons, tagged as Keys values, with wheel entries tagged
            // as strings. The two kinds reach different Macro conversion methods.
            contextMenuStripKeys.Items.Add(addRootMenu("Mouse"));

            ((ToolStripMenuItem)contextMenuStripKeys.Items[0]).DropDownItems.Add(addMenu("A", Keys.A));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[0]).DropDownItems.Add(addMenu("B", Keys.B));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[0]).DropDownItems.Add(addMenu("C", Keys.C));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[0]).DropDownItems.Add(addMenu("D", Keys.D));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[0]).DropDownItems.Add(addMenu("E", Keys.E));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[1]).DropDownItems.Add(addMenu("F", Keys.F));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[1]).DropDownItems.Add(addMenu("G", Keys.G));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[1]).DropDownItems.Add(addMenu("H", Keys.H));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[1]).DropDownItems.Add(addMenu("I", Keys.I));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[1]).DropDownItems.Add(addMenu("J", Keys.J));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[2]).DropDownItems.Add(addMenu("K", Keys.K));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[2]).DropDownItems.Add(addMenu("L", Keys.L));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[2]).DropDownItems.Add(addMenu("M", Keys.M));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[2]).DropDownItems.Add(addMenu("N", Keys.N));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[2]).DropDownItems.Add(addMenu("O", Keys.O));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("P", Keys.P));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("Q", Keys.Q));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("R", Keys.R));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("S", Keys.S));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("T", Keys.T));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[3]).DropDownItems.Add(addMenu("U", Keys.U));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[4]).DropDownItems.Add(addMenu("V", Keys.V));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[4]).DropDownItems.Add(addMenu("W", Keys.W));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[4]).DropDownItems.Add(addMenu("X", Keys.X));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[4]).DropDownItems.Add(addMenu("Y", Keys.Y));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[4]).DropDownItems.Add(addMenu("Z", Keys.Z));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("0", Keys.D0));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("1", Keys.D1));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("2", Keys.D2));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("3", Keys.D3));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("4", Keys.D4));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("5", Keys.D5));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("6", Keys.D6));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("7", Keys.D7));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("8", Keys.D8));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[5]).DropDownItems.Add(addMenu("9", Keys.D9));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu(",", Keys.Oemcomma));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu(".", Keys.OemPeriod));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("/", Keys.OemQuestion));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("\\", Keys.OemBackslash));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu(";", Keys.Oemplus));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu(":", Keys.OemSemicolon));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("[", Keys.OemOpenBrackets));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("]", Keys.OemCloseBrackets));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("@", Keys.Oemtilde));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("-", Keys.OemMinus));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("^", Keys.OemQuotes));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[6]).DropDownItems.Add(addMenu("\\", Keys.OemPipe));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("Enter", Keys.Return));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("Delete", Keys.Delete));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("Insert", Keys.Insert));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("Home", Keys.Home));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("End", Keys.End));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("PageUp", Keys.Prior));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("PageDown", Keys.Next));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("ESC", Keys.Escape));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("TAB", Keys.Tab));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[7]).DropDownItems.Add(addMenu("CapsLock", Keys.Capital));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F1", Keys.F1));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F2", Keys.F2));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F3", Keys.F3));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F4", Keys.F4));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F5", Keys.F5));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F6", Keys.F6));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F7", Keys.F7));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F8", Keys.F8));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F9", Keys.F9));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F10", Keys.F10));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F11", Keys.F11));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[8]).DropDownItems.Add(addMenu("F12", Keys.F12));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[9]).DropDownItems.Add(addMenu("PrintScreen", Keys.Snapshot));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[9]).DropDownItems.Add(addMenu("ScrollLock", Keys.Scroll));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[9]).DropDownItems.Add(addMenu("Pause", Keys.Pause));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[9]).DropDownItems.Add(addMenu("IME ON/OFF", Keys.ProcessKey));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[9]).DropDownItems.Add(addMenu("TouchGuard ON/OFF", "t"));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("0", Keys.NumPad0));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("1", Keys.NumPad1));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("2", Keys.NumPad2));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("3", Keys.NumPad3));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("4", Keys.NumPad4));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("5", Keys.NumPad5));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("6", Keys.NumPad6));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("7", Keys.NumPad7));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("8", Keys.NumPad8));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("9", Keys.NumPad9));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("+", Keys.Add));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("-", Keys.Subtract));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("*", Keys.Multiply));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("/", Keys.Divide));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu(".", Keys.Decimal));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[10]).DropDownItems.Add(addMenu("Retern", Keys.Return));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[11]).DropDownItems.Add(addMenu("Mouse-Left-Button", Keys.LButton));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[11]).DropDownItems.Add(addMenu("Mouse-Rihgt-Button", Keys.RButton));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[11]).DropDownItems.Add(addMenu("Mouse-Center-Button", Keys.MButton));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[11]).DropDownItems.Add(addMenu("Wheel+120", "s120"));
            ((ToolStripMenuItem)contextMenuStripKeys.Items[11]).DropDownItems.Add(addMenu("Wheel-120", "s-120"));
            #endregion
        }

        /// <summary>
        /// A top-level group with no Tag and no Click handler, so choosing it only opens its
        /// submenu and never reaches menuItem_Click. The padding adds 5 pixels above and below.
        /// </summary>
        private ToolStripMenuItem addRootMenu(string caption) {
            var res = new ToolStripMenuItem(caption);
            res.Padding = new Padding(0, 5, 0, 5);
            return res;
        }
        /// <summary>
        /// A leaf for a real key: the Keys value goes into Tag, so menuItem_Click takes its Keys
        /// branch. Passing Keys.None instead stores the caption string as the Tag. The item then
        /// behaves like a special entry whose string is its own caption.
        /// </summary>
        private ToolStripMenuItem addMenu(string caption, Keys key) {
            var res = new ToolStripMenuItem(caption);
            if (key == Keys.None) {
                res.Tag = caption;
            } else {
                res.Tag = key;
            }
            res.Click += menuItem_Click;
            res.Padding = new Padding(0, 5, 5, 5);
            return res;
        }
        /// <summary>
        /// A leaf for a special event. menuItem_Click later passes this string tag, such as "s120"
        /// for "Wheel+120", to Macro.SpecialEventToMacroCodeString.
        /// </summary>
        private ToolStripMenuItem addMenu(string caption, string key) {
            var res = new ToolStripMenuItem(caption);
            res.Tag = key;
            res.Click += menuItem_Click;
            res.Padding = new Padding(0, 5, 5, 5);
            return res;
        }

        /// <summary>
        /// Shows the menu caption, not the Keys name that the key-down handler would show, then
        /// rebuilds the macro code from the item's Tag and the current check boxes.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e) {
            textBoxKeyEdit.Text = ((ToolStripMenuItem)sender).Text;
            
            // The runtime type of the Tag chooses the conversion. Every leaf built by addMenu
            // carries a non-null Tag that is either Keys or string.
            if (((ToolStripMenuItem)sender).Tag.GetType() == typeof(Keys)) {
                var k0 = (Keys)((ToolStripMenuItem)sender).Tag;
                // The bare key is saved before the modifiers are ORed in. A later box toggle can
                // then rebuild the code in updateTag from the current boxes without stacking old
                // modifier bits.
                _lastKey = k0;

                if(checkBoxALT.Checked) { k0 |= Keys.Alt; }
                if(checkBoxSHIFT.Checked) { k0 |= Keys.Shift; }
                if(checkBoxCTRL.Checked) { k0 |= Keys.Control; }

                // KeyEventArgs splits the combined value back into KeyCode and Modifiers. For
                // example, Keys.F5 | Keys.Control gives KeyCode F5 with Modifiers Control.
                textBoxKeyEdit.Tag = Macro.KeyEventArgsToMacroCodeString(new KeyEventArgs(k0));
            }
            else {
                // String tags have no Keys value of their own. The checked modifiers are ORed onto
                // Keys.A and passed in a KeyEventArgs together with the string tag.
                var k0 = Keys.A;
                // Keeping the string in _lastKey lets updateTag take the same special path when a
                // box is toggled after this click.
                _lastKey = (string)((ToolStripMenuItem)sender).Tag;

                if (checkBoxALT.Checked) { k0 |= Keys.Alt; }
                if (checkBoxSHIFT.Checked) { k0 |= Keys.Shift; }
                if (checkBoxCTRL.Checked) { k0 |= Keys.Control; }

                textBoxKeyEdit.Tag = Macro.SpecialEventToMacroCodeString((string)_lastKey, new KeyEventArgs(k0));
            }
        }

        private void ucMacroEdit_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Opens the key menu at the mouse pointer, since Cursor.Position is given in screen
        /// coordinates, as Show expects.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e) {
            contextMenuStripKeys.Show(Cursor.Position);
        }

        /// <summary>
        /// Handles a real key press. The pressed combination replaces both the check boxes and the
        /// key text, and the macro code comes straight from the event rather than from updateTag.
        /// </summary>
        private void textBoxKeyEdit_KeyDown(object sender, KeyEventArgs e) {
            // Assigned before the boxes change, because each box that actually flips fires
            // CheckedChanged and runs updateTag, which must read the new key. The Tag set at the
            // end of this method overwrites those intermediate results.
            _lastKey = e.KeyCode;

            // Clearing all three first means modifiers from an earlier press do not linger; only
            // the ones held now are set again.
            checkBoxALT.Checked = false;
            checkBoxSHIFT.Checked = false;
            checkBoxCTRL.Checked = false;

            if ((e.Modifiers & Keys.Alt) == Keys.Alt) { checkBoxALT.Checked=true; }
            if ((e.Modifiers & Keys.Shift) == Keys.Shift) { checkBoxSHIFT.Checked=true; }
            if ((e.Modifiers & Keys.Control) == Keys.Control) { checkBoxCTRL.Checked=true; }

            

            // Pressing only a modifier clears the key text, so KeyText shows just the modifiers.
            // Alt reports as Keys.Menu, Shift as ShiftKey and Ctrl as ControlKey. For example,
            // holding Shift and Ctrl shows "Shift + Ctrl".
            if (e.KeyCode!=Keys.Menu&&e.KeyCode!=Keys.ShiftKey&&e.KeyCode!=Keys.ControlKey) {
                ((TextBox)sender).Text = e.KeyCode.ToString();
            }
            else {
                ((TextBox)sender).Text = "";
            }

            ((TextBox)sender).Tag = Macro.KeyEventArgsToMacroCodeString(e);
            // Stops the text box from inserting the typed character, so its text stays the key
            // name assigned above.
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Recomputes the macro code from _lastKey and the current check boxes. It runs whenever a
        /// box flips, including flips made by the key-down handler.
        /// </summary>
        private void updateTag() {
            // A Keys value, including the initial Keys.None, takes this branch. Anything else came
            // from a string-tagged menu item, so the cast below matches what menuItem_Click
            // stored.
            if (_lastKey.GetType() == typeof(Keys)) {
                var k0 = (Keys)_lastKey;

                if (checkBoxALT.Checked) { k0 |= Keys.Alt; }
                if (checkBoxSHIFT.Checked) { k0 |= Keys.Shift; }
                if (checkBoxCTRL.Checked) { k0 |= Keys.Control; }

                textBoxKeyEdit.Tag = Macro.KeyEventArgsToMacroCodeString(new KeyEventArgs(k0));
            }
            else {
                // Builds the modifiers on Keys.A exactly as menuItem_Click does for string tags,
                // so toggling a box gives the same code the menu would have produced with that box
                // set.
                var k0 = Keys.A;

                if (checkBoxALT.Checked) { k0 |= Keys.Alt; }
                if (checkBoxSHIFT.Checked) { k0 |= Keys.Shift; }
                if (checkBoxCTRL.Checked) { k0 |= Keys.Control; }

                textBoxKeyEdit.Tag = Macro.SpecialEventToMacroCodeString((string)_lastKey, new KeyEventArgs(k0));
            }
        }

        /// <summary>
        /// Each toggle refreshes MacroCode at once. KeyText needs no update because it reads the
        /// boxes directly.
        /// </summary>
        private void checkBoxCTRL_CheckedChanged(object sender, EventArgs e) {
            updateTag();
        }

        /// <summary>
        /// Same refresh for the Alt box, so its bit is added or removed in the stored code.
        /// </summary>
        private void checkBoxALT_CheckedChanged(object sender, EventArgs e) {
            updateTag();
        }

        /// <summary>
        /// Same refresh for the Shift box; a user toggle keeps the key already chosen and only
        /// changes its modifiers.
        /// </summary>
        private void checkBoxSHIFT_CheckedChanged(object sender, EventArgs e) {
            updateTag();
        }
    }

}
