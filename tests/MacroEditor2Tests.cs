/*
 * Exercises the MacroEditor2 main form end to end: each test starts from a deleted settings file,
 * a fresh frmMain and its preview panel, then drives toolbar buttons, setting boxes and hotkey
 * menus and checks the result against the keymap text the preview builds. The keymap text has a
 * header of columns and button size, then one line per button: caption, colour or image (a leading
 * "!" hides the border), type, macros split by "/", width and height. Later tests reach the
 * internal KeymapFile, KeyMacro and Macro types by reflection to check parsing and printing on
 * their own. Setting.Instance is shared by every test, so each SetUp reads the defaults again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MacroEditor2;
using NUnit.Framework;
using TouchKeyboard;

namespace Tests
{
    /// <summary>
    /// MacroEditor2 edits a whole keymap file with a live preview.
    /// </summary>
    [TestFixture]
    public class MacroEditor2Tests
    {
        /// <summary>
        /// Rebuilt for every test in Open and disposed in Close; StartsWithTheKeyboardsButtonSize
        /// replaces it midway.
        /// </summary>
        frmMain form;
        /// <summary>
        /// The panel that lays out one LabelButton per keymap line and turns them back into keymap
        /// text.
        /// </summary>
        Control preview;

        [SetUp]
        public void Open()
        {
            // Setting.Instance is one object shared across tests, and one test writes a ButtonSize
            // of 40. Deleting the file before ReadSetting makes every test start from the default
            // size of 48 instead.
            File.Delete(Path.Combine(Stand.Bin, "setting.ini"));
            Setting.Instance.ReadSetting();
            Stand.Folder();
            form = new frmMain();
            form.Show();
            Ui.Pump();
            // Every layout and keymap check below goes through this panel, so it must be fetched
            // after Show and the pump have built the form's children.
            preview = Ui.Get<Control>(form, "ucMacroPreview1");
        }

        [TearDown]
        public void Close()
        {
            form.Dispose();
        }

        T Get<T>(string name) { return Ui.Get<T>(form, name); }

        LabelButton[] Buttons()
        {
            // Only LabelButton children count, so any other control in the panel is never taken
            // for a key.
            return preview.Controls.OfType<LabelButton>().ToArray();
        }

        string Keymap()
        {
            // Calls the preview's ToKeymapStrings by name, so the tests compare the same text that
            // is written to a saved file.
            return (string)Ui.Call(preview, "ToKeymapStrings");
        }

        void Select(string caption)
        {
            // Clicks the first button whose caption matches, so among duplicate captions the
            // earliest is chosen; if none matches, First throws and the test fails.
            Ui.Call(Buttons().First(b => b.Text == caption), "OnClick", EventArgs.Empty);
        }

        ucHotkeys Hotkeys(int index)
        {
            return Get<ucHotkeys>("ucHotkeys" + index);
        }

        void OpenFile(string path)
        {
            // Opens a keymap through the toolbar so the path into the form is the user's own, with
            // the full path picked in the file dialog.
            Ui.Answer(() => Get<ToolStripButton>("buttonOpen").PerformClick(), Ui.Choose(Path.GetFullPath(path)));
        }

        void Add(int count = 1)
        {
            // Each click appends one NewButton, which also becomes the selected button.
            for (int i = 0; i < count; i++) Get<Button>("buttonAddButton").PerformClick();
        }

        [Test]
        public void StartsWithTheKeyboardsButtonSize()
        {
            // The form reads its size while it is being built, so the old one goes and a new one
            // is made only after the setting has been written.
            form.Dispose();
            Setting.Instance.ButtonSize = 40;
            Setting.Instance.WriteSetting();
            // Zeroing the value in memory means the 40 checked below can only have come back from
            // the settings file.
            Setting.Instance.ButtonSize = 0;
            Setting.Instance.ReadSetting();
            form = new frmMain();
            form.Show();
            Ui.Pump();
            Assert.AreEqual(40, Get<NumericUpDown>("updownSize").Value);
            Assert.AreEqual(40, Ui.Get<int>(Get<Control>("ucMacroPreview1"), "ButtonSizeBase"));
        }

        [Test]
        public void OpenShowsTheKeymapAndAButtonFillsThePanel()
        {
            // Three columns of 40 pixels; A is one cell wide and two high with a hidden border, B
            // is two wide, and C has five macros for type 6.
            File.WriteAllText("keys.txt", "3,40\r\nA,!#FF0000,2,+38 -38/+40 -40,1,2\r\nB,pic.png,1,+16 +66,2,1\r\n\r\nC,,6,+65 -65/+66 -66/+67 -67/+68 -68/+69 -69,1,1\r\n");
            OpenFile("keys.txt");
            Assert.AreEqual(3, Get<NumericUpDown>("updownColumns").Value);
            Assert.AreEqual(40, Get<NumericUpDown>("updownSize").Value);
            // Cells are size plus 2 apart from a 5-pixel margin: A spans two rows (2×40+2=82 high)
            // at column 0, B spans columns 1–2 (x=5+42=47), and C drops to row 1, column 1
            // (47,47), because A still fills column 0 there.
            CollectionAssert.AreEqual(new[] { new Rectangle(5, 5, 40, 82), new Rectangle(47, 5, 82, 40), new Rectangle(47, 47, 40, 40) }, Buttons().Select(b => b.Bounds));

            Select("A");
            Assert.IsTrue(Get<GroupBox>("groupBoxSettings").Enabled);
            Assert.AreEqual("#FF0000", Get<TextBox>("textBoxBackColor").Text);
            Assert.IsTrue(Get<CheckBox>("checkBoxHideBorder").Checked);
            Assert.AreEqual(2, Get<NumericUpDown>("updownHeight").Value);
            // Type 2 shows two hotkey boxes, filled from the two "/"-separated macros "+38 -38"
            // and "+40 -40", which are shown as Up and Down.
            Assert.AreEqual("2 YScratch", Get<ComboBox>("comboBoxType").Text);
            Assert.AreEqual("Up", Ui.Get<TextBox>(Hotkeys(1), "textBoxHotkeys").Text);
            Assert.AreEqual("Down", Ui.Get<TextBox>(Hotkeys(2), "textBoxHotkeys").Text);
            Assert.AreEqual(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(i => Hotkeys(i).Visible).ToArray());

            Select("B");
            Assert.AreEqual("pic.png", Get<TextBox>("textBoxImage").Text);
            // B's second field has no "#" colour, so it is taken as an image file and the image
            // radio button is set.
            Assert.IsTrue(Get<RadioButton>("radioButtonImage").Checked);
            Assert.AreEqual("Shift + B", Ui.Get<TextBox>(Hotkeys(1), "textBoxHotkeys").Text);

            File.WriteAllText("bad.txt", "hello\r\n");
            // A file whose first line is no header must be refused with the invalid-file message
            // while the three buttons loaded before stay.
            var said = Ui.Answer(() => Get<ToolStripButton>("buttonOpen").PerformClick(), Ui.Choose(Path.GetFullPath("bad.txt")), DialogResult.OK);
            CollectionAssert.AreEqual(new[] { "DialogForm", "マクロ定義ファイルが不正です" }, said);
            Assert.AreEqual(3, Buttons().Length);
        }
    
        [Test]
        public void AddRemoveAndResizeLayOutAgain()
        {
            Add(3);
            // The default is two columns of 48, so the step is 50 and the third button wraps to
            // the second row.
            CollectionAssert.AreEqual(new[] { new Point(5, 5), new Point(55, 5), new Point(5, 55) }, Buttons().Select(b => b.Location));
            Assert.AreEqual("NewButton", Get<TextBox>("textBoxCaption").Text);

            Get<NumericUpDown>("updownColumns").Value = 3;
            Get<NumericUpDown>("updownSize").Value = 30;
            // Three columns of 30: x = 5, 37 (5+32), 69, all on one row.
            CollectionAssert.AreEqual(new[] { new Point(5, 5), new Point(37, 5), new Point(69, 5) }, Buttons().Select(b => b.Location));
            Assert.AreEqual(new Size(30, 30), Buttons()[0].Size);

            // All three captions are NewButton, so the first one is removed.
            Select("NewButton");
            Get<Button>("buttonRemoveButton").PerformClick();
            Assert.AreEqual(2, Buttons().Length);
            // With nothing left selected, the settings group is disabled so its boxes cannot edit
            // a removed button.
            Assert.IsFalse(Get<GroupBox>("groupBoxSettings").Enabled);
            StringAssert.StartsWith("3,30\r\n", Keymap());
        }

        [Test]
        public void EditingTheSelectedButtonRewritesItsLine()
        {
            Add();
            Get<TextBox>("textBoxCaption").Text = "Go";
            Get<TextBox>("textBoxBackColor").Text = "#00FF00";
            Get<CheckBox>("checkBoxHideBorder").Checked = true;
            Get<NumericUpDown>("updownWidth").Value = 2;
            Get<NumericUpDown>("updownHeight").Value = 3;
            // Every edit rewrites the selected line at once: the checked border box puts "!"
            // before the colour, and the empty macro field stays between the commas.
            Assert.AreEqual("2,48\r\nGo,!#00FF00,0,,2,3\r\n", Keymap());
            // Two columns and three rows of 48 with 2-pixel gaps: 2×48+2=98 wide, 3×48+2×2=148
            // high.
            Assert.AreEqual(new Size(98, 148), Buttons()[0].Size);

            Get<ColorDialog>("colorDialog").Color = Color.Blue;
            Ui.Answer(() => Get<Button>("buttonColorSearch").PerformClick(), "OK");
            // The dialog's colour is written back as uppercase "#RRGGBB" hex.
            StringAssert.Contains(",!#0000FF,", Keymap());

            // An image replaces the colour, and a typed colour the image.
            // The picture lies apart from the folder the dialog opens in: Mono makes thumbnails of the
            // images there, and its thumbnail thread can deadlock the closing dialog.
            Directory.CreateDirectory("pics");
            File.WriteAllBytes("pics/pic.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            Ui.Answer(() => Get<Button>("buttonSearchImage").PerformClick(), Ui.Choose(Path.GetFullPath("pics/pic.png")));
            // A chosen image is stored by its full path, in the slot the colour held, and keeps
            // the "!" of the hidden border.
            StringAssert.Contains(",!" + Path.GetFullPath("pics/pic.png") + ",", Keymap());
            Get<TextBox>("textBoxBackColor").Text = "#00FF00";
            Assert.AreEqual("", Get<TextBox>("textBoxImage").Text);
            StringAssert.Contains(",!#00FF00,", Keymap());


            var type = Get<ComboBox>("comboBoxType");
            // Type 6 shows five hotkey boxes; with all five empty the line keeps four "/"
            // separators.
            type.SelectedIndex = 6;
            Assert.AreEqual(new[] { "Hotkey(Push)", "Hotkey(Left)", "Hotkey(Up)", "Hotkey(Right)", "Hotkey(Down)" }, Enumerable.Range(1, 5).Where(i => Hotkeys(i).Visible).Select(i => Hotkeys(i).Text).ToArray());
            StringAssert.Contains(",6,////,", Keymap());
            // Type 8 swaps the hotkey boxes for the keymap-switch control.
            type.SelectedIndex = 8;
            Assert.IsTrue(Get<Control>("ucSwithTo").Visible);
            Assert.IsFalse(Enumerable.Range(1, 5).Any(i => Hotkeys(i).Visible));
            type.SelectedIndex = 0;

            // The change is told once the keys are up, with the macro from before the first of them.
            string old = null;
            Hotkeys(1).OnMacroChange += (sender, e) => old = e.oldMacroCode;
            var box = Ui.Get<TextBox>(Hotkeys(1), "textBoxHotkeys");
            // Ctrl goes down first and Z down with Ctrl held; they are released in reverse, which
            // gives the press and release order +17 +90 -90 -17.
            Ui.KeyDown(box, Keys.ControlKey | Keys.Control);
            Ui.KeyDown(box, Keys.Control | Keys.Z);
            Ui.Call(box, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.Z));
            Ui.Call(box, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
            StringAssert.EndsWith(",0,+17 +90 -90 -17,2,3\r\n", Keymap());
            // The first key went down while the box was still empty, so the old macro reported is
            // the empty string.
            Assert.AreEqual("", old);
        }

        [Test]
        public void AddAfterTheColumnsChangedPutsTheButtonLast()
        {
            Add();
            Get<TextBox>("textBoxCaption").Text = "First";
            // Changing the column count rebuilds the layout and drops the selection.
            Get<NumericUpDown>("updownColumns").Value = 3;
            Assert.IsFalse(Get<GroupBox>("groupBoxSettings").Enabled);
            Add();
            // The second button is appended after First, so First stays the first line under the
            // header.
            StringAssert.StartsWith("3,48\r\nFirst,", Keymap());

            // No button is selected: the settings' boxes change none (Mono validates them on close).
            Get<NumericUpDown>("updownColumns").Value = 2;
            string before = Keymap();
            Get<TextBox>("textBoxImage").Text = "x.png";
            // Validating is raised directly so the image box gets its chance to write to a button,
            // and the keymap shows it did not.
            Ui.Call(Get<TextBox>("textBoxImage"), "OnValidating", new System.ComponentModel.CancelEventArgs());
            Assert.AreEqual(before, Keymap());
        }

        [Test]
        public void KeymapOfMoreThanFiftyRowsIsShownAndSavedWhole()
        {
            // One column and a header size of 0, then 55 single-cell buttons named B0 to B54.
            File.WriteAllText("tall.txt", "1,0\r\n" + string.Concat(Enumerable.Range(0, 55).Select(i => "B" + i + ",,0,,1,1\r\n")));
            OpenFile("tall.txt");
            Assert.AreEqual(55, Buttons().Length);
            Assert.AreEqual(1, Get<NumericUpDown>("updownColumns").Value);
            Ui.Answer(() => Get<ToolStripButton>("buttonSave").PerformClick(), Ui.Choose(Path.GetFullPath("saved.txt")));
            // Counting lines that start with "B" checks that none of the 55 buttons is lost
            // between the panel and the file.
            Assert.AreEqual(55, File.ReadAllLines("saved.txt").Count(line => line.StartsWith("B")));
        }

        [Test]
        public void KeyEditShowsNoKeyForALoneModifier()
        {
            using (var editor = new frmKeyEditor())
            {
                editor.Show();
                var box = Ui.Get<TextBox>(Ui.Get<ucKeyEdit>(editor, "ucKeyEdit1"), "textBoxKeyEdit");
                // A is pressed first, then Alt alone; the key text and macro must hold only Alt,
                // so the earlier A is dropped.
                Ui.KeyDown(box, Keys.A);
                Ui.KeyDown(box, Keys.Menu | Keys.Alt);
                Assert.AreEqual("Alt", editor.KeyText);
                Assert.AreEqual("+18 -18", editor.MacroCode);
            }
        }

        [Test]
        public void HotkeysComeFromTheMenusToo()
        {
            Add();
            var hotkeys = Hotkeys(1);
            var keys = Ui.Get<ToolStripMenuItem>(hotkeys, "KeysToolStripMenuItem");
            ((ToolStripMenuItem)keys.DropDownItems[0]).DropDownItems[0].PerformClick();
            Assert.AreEqual("A,,0,+65 -65,1,1", Keymap().Split('\n')[1].Trim());

            ((ToolStripMenuItem)keys.DropDownItems[11]).DropDownItems[3].PerformClick();
            Assert.AreEqual("Mouse Wheel 120", Ui.Get<TextBox>(hotkeys, "textBoxHotkeys").Text);
            // The wheel step is written as "s120" with nothing after it, because a wheel step has
            // no release.
            StringAssert.Contains(",0,s120,", Keymap());

            // Shift+S is captured in the key editor and Ctrl is added with its check box; the
            // macro presses Shift, Ctrl, S and then releases them in reverse order.
            Ui.Answer(() => Ui.Get<ToolStripMenuItem>(hotkeys, "menuKeyEdit").PerformClick(), (Action<Form>)(editor =>
            {
                var edit = Ui.Get<ucKeyEdit>(editor, "ucKeyEdit1");
                Ui.KeyDown(Ui.Get<TextBox>(edit, "textBoxKeyEdit"), Keys.Shift | Keys.S);
                Ui.Get<CheckBox>(edit, "checkBoxCTRL").Checked = true;
            }));
            Assert.AreEqual("Shift + Ctrl + S", Ui.Get<TextBox>(hotkeys, "textBoxHotkeys").Text);
            StringAssert.Contains(",0,+16 +17 +83 -83 -17 -16,", Keymap());

            File.WriteAllText("run.bat", "");
            Ui.Answer(() => Ui.Get<ToolStripMenuItem>(hotkeys, "menuFileOpen").PerformClick(), Ui.Choose(Path.GetFullPath("run.bat")));
            // A file to run becomes a "!" step followed by its full path.
            StringAssert.Contains(",0,!" + Path.GetFullPath("run.bat") + ",", Keymap());

            File.WriteAllText("other.txt", "1,0\r\n");
            Ui.Answer(() => Ui.Get<ToolStripMenuItem>(hotkeys, "menuChangeKeymap").PerformClick(), Ui.Choose(Path.GetFullPath("other.txt")));
            // A keymap switch keeps only the file name after "?", not its folder, and the box
            // shows it after the switch label.
            StringAssert.Contains(",0,?other.txt,", Keymap());
            Assert.AreEqual("[マクロ切り替え] other.txt", Ui.Get<TextBox>(hotkeys, "textBoxHotkeys").Text);
        }

        [Test]
        public void SavedFileOpensAgainToTheSameButtons()
        {
            File.WriteAllText("keys.txt", "2,0\r\nA,,0,+65 -65,1,2\r\nB,#FF0000,3,+37 -37/+39 -39,1,1\r\nC,,1,+16,1,1\r\nD,,8,,2,1\r\n");
            OpenFile("keys.txt");
            string before = Keymap();
            Ui.Answer(() => Get<ToolStripButton>("buttonSave").PerformClick(), Ui.Choose(Path.GetFullPath("saved.txt")));
            // The header's size of 0 comes back as the default 48, and the saved text holds empty
            // lines before C and D that the input did not have.
            Assert.AreEqual("2,48\r\nA,,0,+65 -65,1,2\r\nB,#FF0000,3,+37 -37/+39 -39,1,1\r\n\r\nC,,1,+16,1,1\r\n\r\nD,,8,,2,1\r\n", File.ReadAllText("saved.txt"));

            Get<ToolStripButton>("buttonNew").PerformClick();
            Assert.AreEqual(0, Buttons().Length);
            OpenFile("saved.txt");
            // Reopening the saved file must give the same keymap text as the first load, empty
            // lines included.
            Assert.AreEqual(before, Keymap());
        }

        [Test]
        public void UnsavedChangesAskToBeSaved()
        {
            Add();
            // Cancel on the "changed, save?" question leaves the unsaved button in place.
            var said = Ui.Answer(() => Get<ToolStripButton>("buttonNew").PerformClick(), DialogResult.Cancel);
            CollectionAssert.AreEqual(new[] { "変更されています。保存しますか?" }, said);
            Assert.AreEqual(1, Buttons().Length);

            Ui.Answer(() => Get<ToolStripButton>("buttonNew").PerformClick(), DialogResult.No);
            Assert.AreEqual(0, Buttons().Length);

            Add();
            File.WriteAllText("keys.txt", "1,0\r\nK,,0,,1,1\r\n");
            // Yes saves first (to kept.txt, picked in the save dialog) and only then opens
            // keys.txt, so the answers come in that order.
            Ui.Answer(() => Get<ToolStripButton>("buttonOpen").PerformClick(), DialogResult.Yes, Ui.Choose(Path.GetFullPath("kept.txt")), Ui.Choose(Path.GetFullPath("keys.txt")));
            StringAssert.Contains("NewButton", File.ReadAllText("kept.txt"));
            Assert.AreEqual("K", Buttons().Single().Text);

            Select("K");
            Get<TextBox>("textBoxCaption").Text = "L";
            // Closing asks the same question: Cancel keeps the form open, and No closes it without
            // saving.
            Ui.Answer(() => form.Close(), DialogResult.Cancel);
            Assert.IsFalse(form.IsDisposed);
            Ui.Answer(() => form.Close(), DialogResult.No);
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void HoldKeyOfOnePressKeepsItsKey()
        {
            // Types 1 and 7 hold only presses, with no releases after them.
            File.WriteAllText("keys.txt", "1,0\r\nH,,1,+65,1,1\r\nT,,7,+16 +17 +65,1,1\r\n");
            OpenFile("keys.txt");
            Select("H");
            Assert.AreEqual("A", Ui.Get<TextBox>(Hotkeys(1), "textBoxHotkeys").Text);
            Get<TextBox>("textBoxCaption").Text = "Hx";
            // Editing the caption rewrites the line but must leave the press-only macro as it was,
            // not add releases.
            StringAssert.Contains("Hx,,1,+65,1,1", Keymap());

            Select("T");
            Assert.AreEqual("Shift + Ctrl + A", Ui.Get<TextBox>(Hotkeys(1), "textBoxHotkeys").Text);
            Get<TextBox>("textBoxCaption").Text = "Tx";
            StringAssert.Contains("Tx,,7,+16 +17 +65,1,1", Keymap());

            // A step that is no key press has no release: the wheel stays one step.
            var keys = Ui.Get<ToolStripMenuItem>(Hotkeys(1), "KeysToolStripMenuItem");
            ((ToolStripMenuItem)keys.DropDownItems[11]).DropDownItems[3].PerformClick();
            StringAssert.Contains("Tx,,7,s120,1,1", Keymap());
            Get<TextBox>("textBoxCaption").Text = "Tw";
            StringAssert.Contains("Tw,,7,s120,1,1", Keymap());
        }
    
        /// <summary>
        /// Builds an instance of a type from the editor's assembly by name with the given
        /// constructor arguments, for the types the form does not expose.
        /// </summary>
        static object Model(string name, params object[] args)
        {
            return Activator.CreateInstance(typeof(frmMain).Assembly.GetType("MacroEditor2." + name), args);
        }

        [Test]
        public void TextThatIsNoKeymapIsRefusedAndKeepsTheOldOne()
        {
            var keymap = Model("KeymapFile");
            // A blank line and a line ending of a lone "\n" are accepted: three columns of 40 and
            // one button.
            Ui.Call(keymap, "ReadKeymapString", "3,40\r\n\r\nA,,0,,1,1\n");
            // In order: empty text, a header with no number, zero columns, a header with three
            // fields, a non-numeric type, a line of five fields, and a non-numeric height.
            foreach (var text in new[] { "", "hello", "0,48", "2,48,1", "2,48\r\nA,,x,,1,1", "2,48\r\nA,,0,,1", "2,48\r\nA,,0,,1,y" })
            {
                // The call goes through reflection, so the parser's exception arrives wrapped, and
                // its inner message is checked.
                var error = Assert.Throws<System.Reflection.TargetInvocationException>(() => Ui.Call(keymap, "ReadKeymapString", text), text);
                Assert.AreEqual("マクロ定義ファイルが不正です", error.InnerException.Message, text);
            }
            // After every refusal the keymap still holds the values of the last good read.
            Assert.AreEqual(3, Ui.Get<int>(keymap, "Columns"));
            Assert.AreEqual(40, Ui.Get<int>(keymap, "KeySize"));
            Assert.AreEqual(1, Ui.Get<System.Collections.IList>(keymap, "KeyMacros").Count);
        }

        [Test]
        public void ButtonLineFieldsReadBack()
        {
            Func<string, object> parse = line => Ui.Call(typeof(frmMain).Assembly.GetType("MacroEditor2.KeyMacro"), "Parse", line);
            // Lowercase hex is read; "!" sets HideLine, and four "/" give five macros.
            var colour = parse("A,!#ff0000,6,+65 -65////,1,2");
            Assert.IsTrue(Ui.Get<bool>(colour, "HideLine"));
            Assert.AreEqual(Color.Red.ToArgb(), Ui.Get<Color>(colour, "BackColor").ToArgb());
            Assert.AreEqual(5, Ui.Get<System.Collections.IList>(colour, "Macros").Count);
            // Printing the line again turns the hex into uppercase.
            Assert.AreEqual("A,!#FF0000,6,+65 -65////,1,2", colour.ToString());

            // "#12345G" is no valid hex colour, so the whole field is taken as an image file and
            // the back colour stays Transparent.
            var image = parse("B,#12345G.png,0,,1,1");
            Assert.AreEqual("#12345G.png", Ui.Get<string>(image, "ImageFile"));
            Assert.AreEqual(Color.Transparent, Ui.Get<Color>(image, "BackColor"));
            Assert.AreEqual("B,#12345G.png,0,,1,1", image.ToString());
        }

        [Test]
        public void StepsAreSplitBySpacesButAPathIsOneStep()
        {
            var steps = Ui.Get<System.Collections.IEnumerable>(Model("Macro", "+16 *{う} w100 s-120 t M2 -16"), "Steps").Cast<object>()
                .Select(step => Ui.Get<object>(step, "Command") + ":" + Ui.Get<string>(step, "Value")).ToArray();
            // The prefixes map as: "+" KeyDown, "*" DirectInput, "w" Wait, "s" MouseWheel, "t"
            // TouchGuardOnOff with an empty value, and an unrecognised "M" becomes Unknown with
            // the rest as its value.
            Assert.AreEqual(new[] { "KeyDown:16", "DirectInput:{う}", "Wait:100", "MouseWheel:-120", "TouchGuardOnOff:", "Unknown:2", "KeyUP:16" }, steps);

            // After "!" the remainder of the text is one FileOpen step, so the spaces in the path
            // do not split it.
            var path = Ui.Get<System.Collections.IEnumerable>(Model("Macro", @"!C:\My Files\a b.txt"), "Steps").Cast<object>().Single();
            Assert.AreEqual("FileOpen", Ui.Get<object>(path, "Command").ToString());
            Assert.AreEqual(@"C:\My Files\a b.txt", Ui.Get<string>(path, "Value"));
        }
    }
}
