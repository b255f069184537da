/*
 * Exercises the keyboard form end to end through a shared base fixture. Before each test, the base
 * deletes setting.ini, reloads the shared Setting object from defaults, saves a few overrides and
 * clears the foreground-process file. Each test writes a keymap, shows a ButtonForm and drives its
 * buttons by calling their protected mouse handlers, timers and WndProc directly. It then checks
 * the key and mouse events collected by Stand.Input, along with control bounds, colors and
 * visibility. Keymap lines, as the tests use them, are caption, color, type, steps, column span
 * and row span, after a header of column count and button size.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;
using TouchKeyboard;

namespace Tests
{
    /// <summary>
    /// The keyboard window as a user meets it: started on a keymap in the current directory,
    /// pressed with the mouse or by touch, its keys logged by the Windows API stand-in.
    /// </summary>
    public class KeyboardTest
    {
        /// <summary>
        /// Kept in a field so TearDown can close whatever form the test left open.
        /// </summary>
        protected ButtonForm form;

        [SetUp]
        public void Settings()
        {
            // Deleting the file and rereading resets the shared Setting singleton. Without this, a
            // field such as FormPosition or AutoHide changed by an earlier test would carry over.
            File.Delete(Path.Combine(Stand.Bin, "setting.ini"));
            Setting.Instance.ReadSetting();
            Setting.Instance.Init = true;
            Setting.Instance.NoTouchDriverMode = true;
            Setting.Instance.AutoHide = false;
            Setting.Instance.WriteSetting();
            // An empty foreground-process file means no process is in front when the form starts.
            File.WriteAllText(Stand.ForegroundPid, "");
        }

        [TearDown]
        public void CloseKeyboard()
        {
            // Tests that close the form themselves leave it disposed, so it is closed only if
            // still alive. The pump lets the close finish before the next test starts.
            if (form != null && !form.IsDisposed) form.Close();
            form = null;
            Ui.Pump();
        }

        /// <summary>
        /// Starts the keyboard on macro.txt (the header and lines given) in a new folder.
        /// </summary>
        protected ButtonForm Start(params string[] macro)
        {
            // Lines are joined with CRLF to match the keymap files written directly elsewhere in
            // these tests.
            Stand.Folder("macro.txt", string.Join("\r\n", macro));
            form = new ButtonForm();
            form.Show();
            Ui.Pump();
            // Reading Stand.Input here discards anything logged while the form started, so each
            // assertion sees only events caused by the test.
            Stand.Input();
            return form;
        }

        protected LabelButton Button(string caption)
        {
            // Keymap buttons have an empty Name. Built-in controls such as labelCaptionBar carry a
            // name, so the filter skips them.
            return form.Controls.OfType<LabelButton>().First(b => b.Text == caption && b.Name == "");
        }

        protected static void Down(LabelButton bt, int x = 10, int y = 10)
        {
            // Down and Up pass a click count of 1 and Move passes 0. Coordinates are in the
            // button's own client pixels.
            Ui.Call(bt, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        protected static void Move(LabelButton bt, int x, int y)
        {
            Ui.Call(bt, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
        }

        protected static void Up(LabelButton bt, int x = 10, int y = 10)
        {
            Ui.Call(bt, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        protected static void Click(LabelButton bt)
        {
            // Press and release happen at the same point (10, 10), so no travel is made and
            // scratch or flick types act as a plain tap.
            Down(bt);
            Up(bt);
            Ui.Pump();
        }
    }

    [TestFixture]
    public class ButtonFormTests : KeyboardTest
    {
        [DllImport("libwin32stub.so")]
        static extern void mouse_event(uint dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo);

        [Test]
        public void ShowsEveryButtonOnTheGridAtTheSetPosition()
        {
            // Header "2,40" asks for two columns of 40-pixel buttons. "#FF0000" sets a red back
            // color, "!" removes the border, and the last two numbers are column and row spans.
            Start("2,40", "A,,0,+65 -65,1,2", "B,#FF0000,0,+66 -66,1,1", "C,!,0,+67 -67,1,1", "D,,0,+68 -68,2,1");
            // Buttons start 5 pixels in with a 2-pixel gap. A spans two rows, so its height is 40
            // + 2 + 40 = 82, and B in column two starts at 5 + 40 + 2 = 47.
            Assert.AreEqual(new Rectangle(5, 5, 40, 82), Button("A").Bounds);
            Assert.AreEqual(new Rectangle(47, 5, 40, 40), Button("B").Bounds);
            Assert.AreEqual(new Rectangle(47, 47, 40, 40), Button("C").Bounds);
            Assert.AreEqual(new Rectangle(5, 89, 82, 40), Button("D").Bounds);
            Assert.AreEqual(Color.Red.ToArgb(), Button("B").BackColor.ToArgb());
            Assert.AreEqual(BorderStyle.None, Button("C").BorderStyle);
            // Width is 5 + 40 + 2 + 40 + 5 = 92. Height is 5 + 82 + 2 + 40 + 5 = 134 from A plus
            // D's extra row.
            Assert.AreEqual(new Size(92, 134), form.ClientSize);
            var area = Screen.PrimaryScreen.WorkingArea;
            // No position is set after SetUp, so the default BottomLeft puts the form at the
            // working area's bottom-left corner.
            Assert.AreEqual(new Point(area.Left, area.Bottom - form.Height), form.Location);
        }

        [Test]
        public void EachPositionPlacesTheKeyboard()
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            Setting.Instance.FormPosition = FormPosition.BottomRight;
            // A size of 0 in the header is used by most tests; their coordinates treat buttons as
            // 48 pixels, the ButtonSize default.
            Start("1,0", "A,,0,,1,1");
            Assert.AreEqual(new Point(area.Right - form.Width, area.Bottom - form.Height), form.Location);
            form.Close();

            Setting.Instance.FormPosition = FormPosition.BottomRightFull;
            Start("1,0", "A,,0,,1,1");
            // The Full variants keep the form's width but stretch it over the whole working-area
            // height.
            Assert.AreEqual(new Rectangle(area.Right - form.Width, area.Top, form.Width, area.Height), form.Bounds);
            form.Close();

            Setting.Instance.FormPosition = FormPosition.Floating;
            Start("1,0", "A,,0,,1,1");
            var bar = Ui.Get<LabelButton>(form, "labelCaptionBar");
            Assert.IsTrue(bar.Visible);
            Assert.AreEqual(bar.Bottom + 5, Button("A").Top);
            // Dragging the caption bar from (5, 5) to (25, 15) must move a Floating form, which
            // starts centred, by 20 right and 10 down.
            Down(bar, 5, 5);
            Move(bar, 25, 15);
            Assert.AreEqual(new Point(area.Left + (area.Width - form.Width) / 2 + 20, area.Top + (area.Height - form.Height) / 2 + 10), form.Location);
            Ui.Call(Ui.Get<LabelButton>(form, "labelButtonClose"), "OnClick", EventArgs.Empty);
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void NormalButtonSendsItsKeysOnce()
        {
            Start("1,0", "Undo,,0,+17 +90 -90 -17,1,1");
            Click(Button("Undo"));
            // Type 0 sends the whole step list on one click. 17 and 90 are the virtual-key codes
            // for Ctrl and Z.
            CollectionAssert.AreEqual(new[] { "key 17 down", "key 90 down", "key 90 up", "key 17 up" }, Stand.Input());
        }

        [Test]
        public void HoldReleasesOnLiftAndToggleOnTheNextTap()
        {
            // Type 1 holds its keys while pressed, and type 7 toggles on alternate taps.
            Start("2,0", "Shift,,1,+16 +65,1,1", "Caps,,7,+17,1,1");
            Down(Button("Shift"));
            CollectionAssert.AreEqual(new[] { "key 16 down", "key 65 down" }, Stand.Input());
            // On release, the held keys are let go in reverse order of pressing.
            Up(Button("Shift"));
            CollectionAssert.AreEqual(new[] { "key 65 up", "key 16 up" }, Stand.Input());

            // The first tap only presses 17 and marks the button Checked. The release comes on the
            // second tap.
            Click(Button("Caps"));
            CollectionAssert.AreEqual(new[] { "key 17 down" }, Stand.Input());
            Assert.IsTrue(Button("Caps").Checked);
            Assert.AreEqual(SystemColors.ActiveBorder, Button("Caps").BackColor);
            Click(Button("Caps"));
            CollectionAssert.AreEqual(new[] { "key 17 up" }, Stand.Input());
            Assert.IsFalse(Button("Caps").Checked);
        }

        [Test]
        public void ScratchRunsOnePartPerStepAndLockRepeatsOnTravel()
        {
            // A step of travel is half the base button size (48): 24 pixels.
            Start("3,0", "Scroll,,2,+38 -38/+40 -40,1,1", "Side,,3,+37 -37/+39 -39,1,1", "Vol,,4,+175 -175,1,1");
            var scroll = Button("Scroll");
            // Moving up from y 30 to y 5 is 25 pixels, one 24-pixel step, so the first part (key
            // 38) runs once.
            Down(scroll, 10, 30);
            Move(scroll, 10, 5);
            // Moving from 5 to 57 is 52 pixels downward, two whole steps, so the second part (key
            // 40) runs twice.
            Move(scroll, 10, 57);
            Up(scroll, 10, 57);
            CollectionAssert.AreEqual(new[] { "key 38 down", "key 38 up", "key 40 down", "key 40 up", "key 40 down", "key 40 up" }, Stand.Input());

            var side = Button("Side");
            // Horizontal type 3 counts travel along x. From 30 to 80 is 50 pixels, two steps to
            // the right, so key 39 runs twice.
            Down(side, 30, 10);
            Move(side, 80, 10);
            Up(side, 80, 10);
            CollectionAssert.AreEqual(new[] { "key 39 down", "key 39 up", "key 39 down", "key 39 up" }, Stand.Input());

            var vol = Button("Vol");
            Down(vol, 30, 10);
            Move(vol, 55, 40);
            Move(vol, 6, 10);
            Up(vol, 6, 10);
            // Type 4 repeats its single part for each step of travel over both moves, and four
            // repeats are expected here.
            CollectionAssert.AreEqual(Enumerable.Repeat(new[] { "key 175 down", "key 175 up" }, 4).SelectMany(k => k).ToArray(), Stand.Input());
        }

        [Test]
        public void FlickShowsThePartUnderTheFingerAndRunsItOnLift()
        {
            // Parts separated by "/" are, in order, centre, left, up, right and down. The third
            // part is a text item rather than keys.
            Start("1,0", "F,,6,+65 -65/+37 -37/*{う}/+39 -39/+40 -40,1,1");
            var popup = Ui.Get<Form>(form, "_popup");
            var flick = Button("F");
            Down(flick, 24, 24);
            // Moving from the centre (24, 24) to (24, -10) goes 34 pixels up, so the popup shows
            // the up part before anything is sent.
            Move(flick, 24, -10);
            Assert.IsTrue(popup.Visible);
            Assert.AreEqual("う", Ui.Get<Label>(popup, "labelText").Text);
            Move(flick, 70, 20);
            Up(flick, 70, 20);
            Assert.IsFalse(popup.Visible);
            CollectionAssert.AreEqual(new[] { "key 39 down", "key 39 up" }, Stand.Input());

            // A lift 6 right and 10 up from the start stays within the centre, so the first part
            // (key 65) runs instead of a direction.
            Down(flick, 24, 24);
            Up(flick, 30, 14);
            CollectionAssert.AreEqual(new[] { "key 65 down", "key 65 up" }, Stand.Input());
        }

        [Test]
        public void WaitWheelAndOpenFileStepsDoTheirWork()
        {
            Start("2,0", "Steps,,0,+65 w300 -65 s120,1,1", "Open,,0,!mark.sh,1,1");
            File.WriteAllText("mark.sh", "#!/bin/sh\necho opened > marked\n");
            Process.Start("chmod", "+x mark.sh").WaitForExit();

            // "w300" pauses 300 ms between the key steps, and the click does not return until that
            // wait is over. "s120" adds a wheel turn of 120.
            var watch = Stopwatch.StartNew();
            Click(Button("Steps"));
            Assert.GreaterOrEqual(watch.ElapsedMilliseconds, 300);
            CollectionAssert.AreEqual(new[] { "key 65 down", "key 65 up", "mouse wheel 120" }, Stand.Input());

            Click(Button("Open"));
            // "!" starts mark.sh without waiting for it, so the test polls for its output file for
            // up to 50 × 100 ms.
            for (int i = 0; i < 50 && !File.Exists("marked"); i++) System.Threading.Thread.Sleep(100);
            Assert.IsTrue(File.Exists("marked"));
        }

        [Test]
        public void SwitchStepReplacesTheButtonsAndAnInvalidKeymapKeepsThem()
        {
            Start("1,0", "Next,,0,?other.txt,1,1", "Bad,,0,?bad,1,1");
            File.WriteAllText("other.txt", "2,0\r\nX,,0,+88 -88,1,1\r\nY,,0,?macro,1,1\r\n");
            File.WriteAllText("bad.txt", "not a keymap\r\n");

            // Ui.Answer collects the message box text shown during the click. "?bad" opens
            // bad.txt, whose content is not a keymap, so the error message appears and the old
            // buttons stay.
            var said = Ui.Answer(() => Click(Button("Bad")));
            CollectionAssert.AreEqual(new[] { "マクロ定義ファイルが不正です。ファイルを確認してください。" }, said);
            CollectionAssert.AreEqual(new[] { "Next", "Bad" }, form.Controls.OfType<LabelButton>().Where(b => b.Name == "").Select(b => b.Text));

            // "?other.txt" replaces the whole grid with the two buttons from other.txt.
            Click(Button("Next"));
            CollectionAssert.AreEqual(new[] { "X", "Y" }, form.Controls.OfType<LabelButton>().Where(b => b.Name == "").Select(b => b.Text));
            Click(Button("X"));
            CollectionAssert.AreEqual(new[] { "key 88 down", "key 88 up" }, Stand.Input());
        }

        [Test]
        public void TouchReportPressesTheButtonUnderIt()
        {
            Setting.Instance.NoTouchDriverMode = false;
            Setting.Instance.TargetClass = "EP121RawInputParser";
            Setting.Instance.TouchXMax = 32752;
            Setting.Instance.TouchYMax = 32752;
            Start("2,0", "A,,0,+65 -65,1,1", "B,,1,+66,1,1");
            var screen = Screen.FromControl(form).Bounds;
            var center = Button("B").PointToScreen(new Point(24, 24));
            // Converts a screen pixel to the 0 to 32752 digitizer range set by TouchXMax. For
            // example, x 960 on a 1920-wide screen gives 960 × 32752 / 1920 + 1 = 16377.
            ushort x = (ushort)((center.X - screen.X) * 32752 / screen.Width + 1);
            ushort y = (ushort)((center.Y - screen.Y) * 32752 / screen.Height + 1);

            Touch(1, x, y);
            CollectionAssert.AreEqual(new[] { "key 66 down" }, Stand.Input());
            Touch(0, x, y);
            CollectionAssert.AreEqual(new[] { "key 66 up" }, Stand.Input());
        }

        void Touch(byte status, ushort x, ushort y)
        {
            // The raw report bytes are 0, the touch status (1 down, 0 up), then x and y as
            // little-endian 16-bit values.
            Ui.Call(form, "WndProc", Stand.RawInput(form.Handle, 0, status, (byte)x, (byte)(x >> 8), (byte)y, (byte)(y >> 8)));
        }

        [Test]
        public void MouseButtonActsAsTheRightOneWhileM2IsHeld()
        {
            Start("2,0", "R,,1,M2,1,1", "A,,0,+65 -65,1,1");
            Down(Button("R"));
            Click(Button("A"));
            // Flags 0x0002 and 0x0004 are left down and left up. While R, in M2 mode, is held, the
            // log expects them to come out as a right-button press.
            mouse_event(0x0002, 0, 0, 0, UIntPtr.Zero);
            mouse_event(0x0004, 0, 0, 0, UIntPtr.Zero);
            Up(Button("R"));
            // After R is released, the same left-down flag is logged as a left press again.
            mouse_event(0x0002, 0, 0, 0, UIntPtr.Zero);
            CollectionAssert.AreEqual(new[] { "key 65 down", "key 65 up", "mouse rightdown", "mouse rightup", "mouse leftdown" }, Stand.Input());
        }

        [Test]
        public void ImeButtonShowsTheImeState()
        {
            Start("1,0", "IME,,0,+25 -25,1,1");
            var ime = Button("IME");
            Click(ime);
            // Key 25 switches the IME. The wait and pump let the form update the button color
            // before it is checked.
            System.Threading.Thread.Sleep(300);
            Ui.Pump();
            Assert.AreEqual(SystemColors.ActiveBorder, ime.BackColor);
            Click(ime);
            System.Threading.Thread.Sleep(300);
            Ui.Pump();
            Assert.AreEqual(Setting.Instance.BackColor, ime.BackColor);
        }
    }

    /// <summary>
    /// What joins the keyboard to the rest: per-process keymaps, "update", opacity and auto
    /// hide, the touch guard and the settings.
    /// </summary>
    [TestFixture]
    public class KeyboardJoinTests : KeyboardTest
    {
        /// <summary>
        /// Static so one IPC connection is reused across tests in this fixture.
        /// </summary>
        static IPCClient client;

        static Process Other(string program)
        {
            // Starts a long-running program (sleep for 30 s, or tail on /dev/null) whose process
            // name the keymap table can match. The 100 ms sleep lets it start before its id is
            // used.
            var process = Process.Start(new ProcessStartInfo(program, program == "sleep" ? "30" : "-f /dev/null") { UseShellExecute = false });
            System.Threading.Thread.Sleep(100);
            return process;
        }

        void Foreground(Process process)
        {
            // The form's process timer reads this file as the id of the foreground process.
            // Calling the tick directly makes the switch happen at once.
            File.WriteAllText(Stand.ForegroundPid, process.Id.ToString());
            Ui.Call(form, "timerProcess_Tick", null, EventArgs.Empty);
            Ui.Pump();
        }

        string[] Captions()
        {
            return form.Controls.OfType<LabelButton>().Where(b => b.Name == "").Select(b => b.Text).ToArray();
        }

        [Test]
        public void ProcessInFrontPicksItsKeymap()
        {
            Start("1,0", "Main,,0,,1,1");
            // Starting on macro.txt alone is expected to create ProcessMacro.txt with a single
            // entry for the default keymap.
            Assert.AreEqual(",macro", File.ReadAllText("ProcessMacro.txt").Trim());
            form.Close();

            // Each ProcessMacro.txt line maps a process name to a keymap file, and <DEFAULT> is
            // used for any process not listed.
            Stand.Folder("macro.txt", "1,0\r\nMain,,0,,1,1", "other.txt", "1,0\r\nOther,,0,,1,1", "ProcessMacro.txt", "sleep.exe,other.txt\r\n<DEFAULT>,macro.txt\r\n");
            form = new ButtonForm();
            form.Show();
            using (var sleep = Other("sleep"))
            using (var tail = Other("tail"))
            {
                Foreground(sleep);
                CollectionAssert.AreEqual(new[] { "Other" }, Captions());
                Foreground(tail);
                CollectionAssert.AreEqual(new[] { "Main" }, Captions());
                sleep.Kill();
                tail.Kill();
            }
        }

        [Test]
        public void SwitchedKeymapComesBackWithItsProcess()
        {
            // Here names are given without the .exe or .txt suffixes that the previous test used.
            Stand.Folder("macro.txt", "1,0\r\nMain,,0,,1,1", "other.txt", "1,0\r\nThird,,0,?third.txt,1,1", "third.txt", "1,0\r\nT,,0,,1,1", "ProcessMacro.txt", "sleep,other\r\n<DEFAULT>,macro\r\n");
            form = new ButtonForm();
            form.Show();
            using (var sleep = Other("sleep"))
            using (var tail = Other("tail"))
            {
                Foreground(sleep);
                Click(Button("Third"));
                CollectionAssert.AreEqual(new[] { "T" }, Captions());
                Foreground(tail);
                CollectionAssert.AreEqual(new[] { "Main" }, Captions());
                // Returning to sleep restores the keymap it last switched to (third.txt), not the
                // one listed for it.
                Foreground(sleep);
                CollectionAssert.AreEqual(new[] { "T" }, Captions());
                sleep.Kill();
                tail.Kill();
            }
        }

        [Test]
        public void UpdateMessageReloadsTheKeymap()
        {
            Start("1,0", "Old,,0,,1,1");
            File.WriteAllText("macro.txt", "2,0\r\nNew,,0,,1,1\r\nMore,,0,,1,1\r\n");
            if (client == null) client = new IPCClient();
            // "update" makes the form reload its keymap file, which arrives asynchronously, so the
            // captions are polled for up to 20 × 50 ms.
            client.RemoteObject.RiseOnMessage("update");
            for (int i = 0; i < 20 && Captions()[0] == "Old"; i++)
            {
                System.Threading.Thread.Sleep(50);
                Ui.Pump();
            }
            CollectionAssert.AreEqual(new[] { "New", "More" }, Captions());
        }

        [Test]
        public void OpacityFollowsTheCursorAndAutoHideHidesTheKeyboard()
        {
            Setting.Instance.Opacity = 0.5;
            Setting.Instance.OnCursorOpacity = 0.9;
            Start("1,0", "A,,0,,1,1");
            var hides = new System.Collections.Generic.List<bool>();
            form.OnChangeHide += hide => hides.Add(hide);
            // Each move sets the real cursor and then runs the cursor timer tick. Inside the form
            // it uses OnCursorOpacity (0.9), outside it uses Opacity (0.5).
            Cursor(new Point(form.Left + 10, form.Top + 10));
            Assert.AreEqual(0.9, form.Opacity, 0.01);
            Cursor(new Point(form.Right + 50, form.Top - 50));
            Assert.AreEqual(0.5, form.Opacity, 0.01);

            Setting.Instance.AutoHide = true;
            // With AutoHide on, a cursor outside the form hides it. Moving back over its area
            // shows it again at the normal opacity.
            Cursor(new Point(form.Right + 50, form.Top - 50));
            Assert.IsFalse(form.Visible);
            Cursor(new Point(form.Left + 10, form.Top + 10));
            Assert.IsTrue(form.Visible);
            Assert.AreEqual(0.5, form.Opacity, 0.01);
            // OnChangeHide fires once with true for the hide and once with false for the show.
            CollectionAssert.AreEqual(new[] { true, false }, hides);
        }

        void Cursor(Point point)
        {
            System.Windows.Forms.Cursor.Position = point;
            Ui.Pump();
            Ui.Call(form, "timerCursor_Tick", null, EventArgs.Empty);
        }

        [Test]
        public void TouchGuardCarriesTheKeyboardAndClosesWithIt()
        {
            Setting.Instance.IsTouchGuard = true;
            Stand.Folder("macro.txt", "1,0\r\nGuard,,0,t,1,1");
            using (var guard = new TouchGuardForm())
            {
                guard.Show();
                Ui.Pump();
                // The guard creates and owns the keyboard form, so the test takes it from the
                // guard's _mainForm field rather than starting its own.
                form = Ui.Get<ButtonForm>(guard, "_mainForm");
                Assert.IsTrue(form.Visible);
                Assert.AreSame(guard, form.Owner);
                Assert.AreEqual(0.01, guard.Opacity, 0.001);
                Click(Button("Guard"));
                // Step "t" switches the guard's 0.01 opacity off and on with each tap.
                Assert.AreEqual(0, guard.Opacity);
                Click(Button("Guard"));
                Assert.AreEqual(0.01, guard.Opacity, 0.001);

                Setting.Instance.AutoHide = true;
                // When auto hide hides the keyboard, the guard drops to 0 opacity.
                Cursor(new Point(form.Right + 50, form.Top - 50));
                Assert.AreEqual(0, guard.Opacity);

                Ui.Get<ToolStripMenuItem>(form, "menuExit").PerformClick();
                Assert.IsTrue(form.IsDisposed);
                System.Windows.Forms.Cursor.Position = new Point(5, 5);
                // After the keyboard exits from its menu, the guard's cursor-watch tick is
                // expected to close the guard too.
                Ui.Call(guard, "timerCursorWatch_Tick", null, EventArgs.Empty);
                Assert.IsTrue(guard.IsDisposed);
            }
        }

        [Test]
        public void SettingMenuSavesAndTellsOfTheRestart()
        {
            Start("1,0", "A,,0,,1,1");
            // The handler runs against the settings dialog when it opens and sets the button size
            // to 30. The list of things shown includes the dialog's name and then the restart
            // notice.
            var said = Ui.Answer(() => Ui.Get<ToolStripMenuItem>(form, "menuSetting").PerformClick(), (Action<Form>)(settings =>
            {
                Ui.Get<NumericUpDown>(settings, "updownButtonSize").Value = 30;
                Ui.Get<Button>(settings, "buttonOK").PerformClick();
            }), DialogResult.OK);
            CollectionAssert.AreEqual(new[] { "SettingForm", "一部設定変更はTouchKeyの再起動後に有効になります" }, said);
            StringAssert.Contains("ButtonSize=30", File.ReadAllText(Path.Combine(Stand.Bin, "setting.ini")));
            // The new size is saved to setting.ini and also applied to the open keyboard's buttons
            // without a restart.
            Assert.AreEqual(new Size(30, 30), Button("A").Size);
        }
    }
}
