/*
 * Drives the single-line frmMacroEditor: keys captured in the macro boxes, the type radio buttons,
 * the clear and option buttons, and the Add button. Each Add appends one keymap line to textBoxOut
 * in the form caption, image, type, macros, width and height, which lets the tests compare that
 * text whole or by its end. A fresh form is built before each test and disposed after it.
 */
using System.Windows.Forms;
using MacroEditor;
using NUnit.Framework;

namespace Tests
{
    [TestFixture]
    public class MacroEditorTests
    {
        frmMacroEditor form;

        [SetUp]
        public void Open()
        {
            form = new frmMacroEditor();
            form.Show();
            Ui.Pump();
        }

        [TearDown]
        public void Close()
        {
            form.Dispose();
        }

        TextBox Box(string name) { return Ui.Get<TextBox>(form, name); }

        void Add() { Ui.Get<Button>(form, "buttonAdd").PerformClick(); }

        [Test]
        public void CapturedKeyShowsItsCaption()
        {
            // The caption lists Shift before Ctrl however the modifiers arrive, then the key.
            Ui.KeyDown(Box("textBoxMacro1"), Keys.Control | Keys.Shift | Keys.A);
            Assert.AreEqual("Shift + Ctrl + A", Box("textBoxMacro1").Text);

            Ui.KeyDown(Box("textBoxMacro1"), Keys.ShiftKey | Keys.Shift);
            // A lone Shift is shown with the short caption "Shft", not the joined form used for
            // combinations.
            Assert.AreEqual("Shft", Box("textBoxMacro1").Text);
        }

        [Test]
        public void ScratchTypesShowTheSecondBox()
        {
            // Type 3 needs a second macro, so its box, label and two buttons appear; type 4 hides
            // them again.
            Ui.Get<RadioButton>(form, "radioType3").Checked = true;
            foreach (var name in new[] { "textBoxMacro2", "labelMacro2", "buttonClear2", "buttonMacroOption2" })
                Assert.IsTrue(Ui.Get<Control>(form, name).Visible, name);

            Ui.Get<RadioButton>(form, "radioType4").Checked = true;
            foreach (var name in new[] { "textBoxMacro2", "labelMacro2", "buttonClear2", "buttonMacroOption2" })
                Assert.IsFalse(Ui.Get<Control>(form, name).Visible, name);
        }

        [Test]
        public void AddAppendsTheLineWithReleasesInReverse()
        {
            Ui.KeyDown(Box("textBoxMacro1"), Keys.Control | Keys.Shift | Keys.A);
            Box("textBoxCaption").Text = "All";
            Box("textBoxImage").Text = "a.png";
            Ui.Get<NumericUpDown>(form, "numericUpDownWidth").Value = 2;
            Ui.Get<NumericUpDown>(form, "numericUpDownHeight").Value = 3;
            Add();
            // The presses run +16 +17 +65, and the releases run in reverse as -65 -17 -16; width 2
            // and height 3 end the line.
            Assert.AreEqual("All,a.png,0,+16 +17 +65 -65 -17 -16,2,3\r\n", Box("textBoxOut").Text);

            Ui.Get<RadioButton>(form, "radioType1").Checked = true;
            Add();
            // Type 1 keeps only the presses, and the new line is appended after the first.
            StringAssert.EndsWith("All,a.png,1,+16 +17 +65,2,3\r\n", Box("textBoxOut").Text);
        }

        [Test]
        public void ScratchLineKeepsTheSeparatorWhenTheSecondBoxIsEmpty()
        {
            Ui.Get<RadioButton>(form, "radioType2").Checked = true;
            Ui.KeyDown(Box("textBoxMacro1"), Keys.Alt | Keys.Up);
            Box("textBoxCaption").Text = "Up";
            Add();
            // Type 2 always writes "/" between the macros, even when the second box is empty.
            Assert.AreEqual("Up,,2,+18 +38 -38 -18/,1,1\r\n", Box("textBoxOut").Text);
        }

        [Test]
        public void EmptyCaptionWithoutImageTakesTheKeyText()
        {
            Ui.KeyDown(Box("textBoxMacro1"), Keys.Control | Keys.Z);
            Add();
            // With no caption and no image the key text becomes the caption.
            Assert.AreEqual("Ctrl + Z,,0,+17 +90 -90 -17,1,1\r\n", Box("textBoxOut").Text);

            Box("textBoxImage").Text = "z.png";
            Add();
            // Once an image is set, the caption stays empty.
            StringAssert.EndsWith("\r\n,z.png,0,+17 +90 -90 -17,1,1\r\n", Box("textBoxOut").Text);
        }

        [Test]
        public void ClearEmptiesTheBox()
        {
            Ui.Get<RadioButton>(form, "radioType2").Checked = true;
            Ui.KeyDown(Box("textBoxMacro1"), Keys.Up);
            Ui.KeyDown(Box("textBoxMacro2"), Keys.Down);
            // Clearing the second box makes its macro empty, so only the separator is left of it.
            Ui.Get<Button>(form, "buttonClear2").PerformClick();
            Assert.AreEqual("", Box("textBoxMacro2").Text);
            Box("textBoxCaption").Text = "Up";
            Add();
            Assert.AreEqual("Up,,2,+38 -38/,1,1\r\n", Box("textBoxOut").Text);
        }

        [Test]
        public void OptionMenuFillsTheBoxItWasOpenedFor()
        {
            Ui.Get<RadioButton>(form, "radioType3").Checked = true;
            // The menu fills the box whose option button opened it: PrintScreen goes to box 2, Tab
            // to box 1.
            Ui.Get<Button>(form, "buttonMacroOption2").PerformClick();
            Ui.Get<ToolStripMenuItem>(form, "menuPrintScreen").PerformClick();
            Ui.Get<Button>(form, "buttonMacroOption1").PerformClick();
            Ui.Get<ToolStripMenuItem>(form, "menuTab").PerformClick();
            Assert.AreEqual("Tab", Box("textBoxMacro1").Text);
            Assert.AreEqual("PrintScreen", Box("textBoxMacro2").Text);
            Box("textBoxCaption").Text = "T";
            Add();
            // Tab is +9 -9 and PrintScreen +44 -44, written in box order.
            Assert.AreEqual("T,,3,+9 -9/+44 -44,1,1\r\n", Box("textBoxOut").Text);
        }
    }
}
