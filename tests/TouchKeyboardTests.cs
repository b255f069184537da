/*
 * Checks the TouchKeyboard application: how it starts with and without a macro file and with and
 * without saved settings, the settings form's defaults and controls, and how RawTouchInput turns
 * raw reports into touches for each named parser. The Program class is reached by name, and the
 * settings file is deleted and read again before each test, so every test starts from defaults.
 * The raw-input tests build reports byte by byte and read the touches back through OnRawTouch, and
 * errors through OnRawTouchError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using TouchKeyboard;

namespace Tests
{
    /// <summary>
    /// TouchKeyboard's start, its settings screen and its raw touch input.
    /// </summary>
    [TestFixture]
    public class TouchKeyboardTests
    {
        /// <summary>
        /// The entry class is looked up by name in the same assembly as Setting, so it can be run
        /// without a reference to it.
        /// </summary>
        static readonly Type Program = typeof(Setting).Assembly.GetType("TouchKeyboard.Program");
        static readonly string Ini = Path.Combine(Stand.Bin, "setting.ini");

        [SetUp]
        public void NoSettings()
        {
            // Setting.Instance is one shared object; with the file gone, ReadSetting puts back the
            // defaults, so no test inherits another's values.
            File.Delete(Ini);
            Setting.Instance.ReadSetting();
        }

        [Test]
        public void StartWithoutMacroFileTellsAndEnds()
        {
            Stand.Folder();
            List<string> shown = null;
            var said = Ui.Answer(() => shown = Ui.RunMain(Program));
            CollectionAssert.AreEqual(new[] { "マクロ定義ファイルが見つかりません" }, said);
            // Without a macro file the program stops after the message, and no form is listed.
            CollectionAssert.IsEmpty(shown);
        }

        [Test]
        public void FirstStartAsksForSettingsAndTheNextStartReadsThem()
        {
            Stand.Folder("macro.txt", "1,0\r\nA,,0,,1,1");
            var shown = Ui.RunMain(Program, settings =>
            {
                var profiles = Ui.Get<ComboBox>(settings, "comboBoxProfiles");
                var names = profiles.Items.Cast<object>().Select(p => p.ToString()).ToList();
                // The profile list must be sorted by name and hold 40 entries.
                CollectionAssert.AreEqual(names.OrderBy(n => n), names);
                Assert.AreEqual(40, names.Count);
                Assert.IsTrue(Ui.Get<RadioButton>(settings, "radioBottomLeft").Checked);
                Assert.IsTrue(Ui.Get<CheckBox>(settings, "checkBoxAutoHide").Checked);
                Assert.AreEqual(48, Ui.Get<NumericUpDown>(settings, "updownButtonSize").Value);
                Assert.AreEqual(0.7m, Ui.Get<NumericUpDown>(settings, "numericUpDownOpacity").Value);
                // The font-size default is the settings form's own font size, cut to a whole
                // number.
                Assert.AreEqual((int)settings.Font.Size, Ui.Get<NumericUpDown>(settings, "updownFontSize").Value);

                profiles.SelectedIndex = names.IndexOf("Cube Mix Plus");
                Ui.Get<RadioButton>(settings, "radioBottomRight").Checked = true;
                // Bottom-right together with full is saved as the single FormPosition
                // BottomRightFull.
                Ui.Get<CheckBox>(settings, "checkBoxFull").Checked = true;
                Ui.Get<ucColorChoice>(settings, "ucColorChoice1").Color = System.Drawing.Color.Navy;
                Ui.Get<NumericUpDown>(settings, "updownButtonSize").Value = 30;
                Ui.Get<NumericUpDown>(settings, "updownFontSize").Value = 12;
                Ui.Get<NumericUpDown>(settings, "numericUpDownOpacity").Value = 0.5m;
                Ui.Get<Button>(settings, "buttonOK").PerformClick();
            });
            CollectionAssert.AreEqual(new[] { "SettingForm", "ButtonForm" }, shown);

            // The values are cleared first, so those checked below can only have come from the
            // file written by OK.
            Setting.Instance.Init = false;
            Setting.Instance.ButtonSize = 0;
            Setting.Instance.ReadSetting();
            Assert.IsTrue(Setting.Instance.Init);
            Assert.AreEqual(FormPosition.BottomRightFull, Setting.Instance.FormPosition);
            // Choosing a profile stores its parser class name and its touch range, here 1920 by
            // 1080.
            Assert.AreEqual("CubeMixPlusRawInputParser", Setting.Instance.TargetClass);
            Assert.AreEqual(1920, Setting.Instance.TouchXMax);
            Assert.AreEqual(1080, Setting.Instance.TouchYMax);
            Assert.AreEqual(System.Drawing.Color.Navy.ToArgb(), Setting.Instance.BackColor.ToArgb());
            Assert.AreEqual(30, Setting.Instance.ButtonSize);
            Assert.AreEqual(12, Setting.Instance.FontSize);
            Assert.AreEqual(0.5, Setting.Instance.Opacity);
            // With Init saved, the next start goes straight to the button form and skips the
            // settings form.
            CollectionAssert.AreEqual(new[] { "ButtonForm" }, Ui.RunMain(Program));
        }

        [Test]
        public void AutoHideHidesTheOnCursorOpacityAndTheLabelCopiesTheProfiles()
        {
            using (var settings = new SettingForm())
            {
                settings.Show();
                var autoHide = Ui.Get<CheckBox>(settings, "checkBoxAutoHide");
                autoHide.Checked = false;
                // Unticking auto-hide shows the on-cursor opacity label and box; ticking it hides
                // both.
                Assert.IsTrue(Ui.Get<Label>(settings, "labelOCO").Visible);
                Assert.IsTrue(Ui.Get<NumericUpDown>(settings, "numericUpDownOnCursorOpacity").Visible);
                autoHide.Checked = true;
                Assert.IsFalse(Ui.Get<Label>(settings, "labelOCO").Visible);
                Assert.IsFalse(Ui.Get<NumericUpDown>(settings, "numericUpDownOnCursorOpacity").Visible);

                // Clicking the label copies one HTML table row per profile, 40 in all, to the
                // clipboard.
                Ui.Call(Ui.Get<Label>(settings, "label5"), "OnClick", EventArgs.Empty);
                var rows = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.AreEqual(40, rows.Length);
                Assert.AreEqual("<tr><td>ASUS</td><td>EP121 / B121</td></tr>", rows[0]);
                // The second row's maker cell holds a single space where the first row named the
                // maker.
                Assert.AreEqual("<tr><td> </td><td>ROGFlowX16 GV601RM</td></tr>", rows[1]);
            }
        }

        [Test]
        public void RawReportBecomesTouchesOfTheProfilesParser()
        {
            var touches = new List<TouchInputReport>();
            var raw = new RawTouchInput(IntPtr.Zero, "EP121RawInputParser");
            raw.OnRawTouch += e => touches.Add(e.TouchReport);
            // Status 1, then X and Y as little-endian pairs: 0x34,0x12 give 0x1234, and 0x78,0x06
            // give 0x0678.
            raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, 0, 1, 0x34, 0x12, 0x78, 0x06));
            Assert.AreEqual(1, touches.Count);
            Assert.AreEqual(new uint[] { 1, 0x1234, 0x0678 }, new uint[] { touches[0].Status, touches[0].XData, touches[0].YData });

            // Two fingers: the second one's state, X and Y 14 bytes further on.
            touches.Clear();
            raw.TargetClassName = "CubeMixPlusRawInputParser";
            // The first finger has status 1, X 100 and Y 200. Fourteen bytes on, the second finger
            // has X from 44,1 (44+256=300) and Y from 88,1 (88+256=344), with ContactIds 0 and 1.
            raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, 0, 1, 0, 100, 0, 0, 0, 200, 0, 0, 0, 0, 0, 0, 0, 1, 0, 44, 1, 0, 0, 88, 1));
            Assert.AreEqual(new[] { "0:1:100:200", "1:1:300:344" }, touches.Select(t => t.ContactId + ":" + t.Status + ":" + t.XData + ":" + t.YData).ToArray());

            // Surface Pro 4: the second finger 20 bytes on, when the count at byte 204 says two.
            touches.Clear();
            raw.TargetClassName = "SurfacePro4RawInputParser";
            var report = new byte[212];
            report[4] = report[24] = 1;
            report[8] = 100;
            report[28] = 200;
            report[204] = 2;
            raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, report));
            // Status sits at bytes 4 and 24 and X at bytes 8 and 28; Y is zero in both, so it
            // reads 0.
            Assert.AreEqual(new[] { "0:1:100:0", "1:1:200:0" }, touches.Select(t => t.ContactId + ":" + t.Status + ":" + t.XData + ":" + t.YData).ToArray());

            // One byte each for the report id and its copy, then state, contact, X and Y.
            touches.Clear();
            raw.TargetClassName = "VaioZRawInputParser";
            raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, 0, 0, 0, 1, 1, 0, 0x34, 0x12, 0, 0, 0x78, 0x06));
            // X comes from 0x34,0x12 (4660) and Y from 0x78,0x06 (1656), with contact 1 and status
            // 1.
            Assert.AreEqual(new[] { "1:1:4660:1656" }, touches.Select(t => t.ContactId + ":" + t.Status + ":" + t.XData + ":" + t.YData).ToArray());
        }

        [Test]
        public void UnknownParserIsReportedOnce()
        {
            var errors = new List<string>();
            int touches = 0;
            // This class name has no parser, so each report goes to the error path.
            var raw = new RawTouchInput(IntPtr.Zero, "SurfaceGoRawInputParser");
            raw.OnRawTouch += e => touches++;
            // The error box's message loop hands the next report in while the box is open.
            raw.OnRawTouchError += error => { errors.Add(error); if (errors.Count < 3) raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, 0, 1, 0, 0, 0, 0)); };
            raw.ProcessMessage(Stand.RawInput(IntPtr.Zero, 0, 1, 0, 0, 0, 0));
            // Two more reports come in while the first error is being handled, yet only one error
            // is recorded.
            Assert.AreEqual(1, errors.Count);
            StringAssert.Contains("SurfaceGoRawInputParser", errors[0]);
            // A report with no known parser gives no touch.
            Assert.AreEqual(0, touches);
        }
    }
}
