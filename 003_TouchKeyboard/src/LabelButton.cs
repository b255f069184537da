/*
 * A Label used as a keyboard key: it draws small direction arrows chosen from its macro, a focus
 * frame, and a highlight color with an optional swapped image. The highlight shows while the key
 * is pushed or, for four specific macro strings, while a 100 ms timer sees IMEChecker report the
 * IME as on. Setting Macro or MacroType recomputes the arrow flags that OnPaint reads. A BackColor
 * write is recorded in BackColorBase. The pushed and IME effects write base.BackColor directly, so
 * BackColorBase stays the color to return to. Double-click handling is turned off both as a
 * WinForms style and in the window class style.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace TouchKeyboard
{
    public class LabelButton :Label
    {
        private const int WM_GETTEXT = 0x0D;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        /// <summary>
        /// Set when WM_LBUTTONDBLCLK arrives and cleared by the next WM_GETTEXT, which WndProc then
        /// swallows.
        /// </summary>
        private bool doubleclickflag;

        /// <summary>
        /// The Macro setter creates this the first time an IME macro is set and reuses it
        /// afterwards; it is enabled only while the macro is one of the IME strings.
        /// </summary>
        private Timer _imeChecker;

        public LabelButton()
        {
            // Without this an ampersand in the key text would be taken as a mnemonic marker and
            // not drawn.
            this.UseMnemonic = false;

            // Turns off WinForms' own double-click detection; CreateParams below also clears the
            // matching window class style.
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                // Starts from the Label's parameters and changes only the class style and the
                // class name.
                CreateParams cp = base.CreateParams;
                //ダブルクリックを受け付けるフラグをクリア
                cp.ClassStyle &= ~0x0008;

                //クラス名を無効化
                cp.ClassName = null;
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed only on an explicit dispose; it is still null if Macro never
            // named an IME key.
            if (disposing && _imeChecker != null) _imeChecker.Dispose();
            base.Dispose(disposing);
        }

        protected override void WndProc(ref Message m)
        {
            // The double-click message still goes on to base.WndProc; it only arms the flag.
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                this.doubleclickflag = true;
            }
            else if (m.Msg == WM_GETTEXT && this.doubleclickflag)
            {
                // Only the first WM_GETTEXT after a double-click is dropped, by returning before
                // base.WndProc; later ones pass through normally.
                this.doubleclickflag = false;
                return;
            }
            base.WndProc(ref m);
        }

        public string Macro
        {
            get { return this._macro; }
            set {
                this._macro = value;
                // setCursor reads both _macro and _MacroType, so each of the two setters
                // recomputes the arrows.
                this.setCursor();
                // Only these four exact strings make an IME key; any other value, even one with
                // extra spaces, turns the IME polling off.
                if (value == "+25 -25" || value == "+229 -229" || value == "*25" || value == "*229")
                {
                    _imeButton = true;
                    if (_imeChecker == null)
                    {
                        _imeChecker = new Timer();
                        // The tick handler polls every 100 ms but only changes the look when the
                        // IME state differs from the last one applied.
                        _imeChecker.Interval = 100;
                        _imeChecker.Tick += new EventHandler(_imeChecker_Tick);
                    }
                    _imeChecker.Enabled = true;
                }
                else
                {
                    _imeButton = false;
                    // The timer is kept for reuse rather than disposed.
                    if (_imeChecker != null) _imeChecker.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A Space key loses its border and text; switching to another type afterwards does not
        /// restore either.
        /// </summary>
        public MacroType MacroType { get { return _MacroType; } set { _MacroType = value; if (_MacroType == MacroType.Space) { this.BorderStyle = System.Windows.Forms.BorderStyle.None; this.Text = ""; } this.setCursor(); } }

        public bool IMEButton
        {
            get { return _imeButton; }
        }

        /// <summary>
        /// The setter records the value in BackColorBase so that the effects, which bypass this
        /// override, can restore it.
        /// </summary>
        public override Color BackColor { get { return base.BackColor; } set { BackColorBase = value; base.BackColor = value; } }

        private bool cursorLeft;
        private bool cursorRight;
        private bool cursorTop;
        private bool cursorBottom;

        /// <summary>
        /// Clears all four flags first, so a change of type or macro never leaves arrows from the
        /// previous setting.
        /// </summary>
        private void setCursor()
        {
            this.cursorLeft = false;
            this.cursorRight = false;
            this.cursorTop = false;
            this.cursorBottom = false;
            if (this._MacroType == MacroType.Flick)
            {
                var macros = this._macro.Split('/');
                // Exactly five slash-separated parts are needed; parts 1 to 4 map to left, top,
                // right and bottom in that order, and part 0 is ignored.
                if (macros.Length != 5) return;
                // Example: "a/b//c/" splits into "a","b","","c","" and gives a left and a right
                // arrow but no top or bottom.
                if (macros[1] != "") this.cursorLeft = true;
                if (macros[2] != "") this.cursorTop = true;
                if (macros[3] != "") this.cursorRight = true;
                if (macros[4] != "") this.cursorBottom = true;
            }
            else if (this._MacroType == MacroType.XLock || this._MacroType == MacroType.XScratch)
            {
                this.cursorLeft = true;
                this.cursorRight = true;
            }
            else if (this._MacroType == MacroType.YLock || this._MacroType == MacroType.YScratch)
            {
                this.cursorTop = true;
                this.cursorBottom = true;
            }
        }

        /// <summary>
        /// Arrows are drawn before base.OnPaint, so the label's text and image paint over them; the
        /// focus frame comes after and sits on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.cursorLeft)
            {
                // Each arrow is a filled triangle 3 px deep and 8 px tall at the vertical middle;
                // with a height of 40 the left one uses (Left+4,16), (Left+4,24), (Left+1,20),
                // closed back to its first point.
                var arrowPointsLeft = new Point[] {
                    new Point(ClientRectangle.Left + 4, ClientRectangle.Height / 2 - 4),
                    new Point(ClientRectangle.Left + 4, ClientRectangle.Height / 2 + 4),
                    new Point(ClientRectangle.Left + 1, ClientRectangle.Height / 2),
                    new Point(ClientRectangle.Left + 4, ClientRectangle.Height / 2 - 4)
                                            };
                e.Graphics.DrawLines(System.Drawing.SystemPens.ControlDark, arrowPointsLeft);
                e.Graphics.FillPolygon(System.Drawing.SystemBrushes.ControlDark, arrowPointsLeft);
            }
            if (this.cursorRight)
            {
                // The right arrow sits between Right-5 and Right-2 because Right is one past the
                // last client pixel.
                var arrowPointsRight = new Point[] {
                    new Point(ClientRectangle.Right - 5, ClientRectangle.Height / 2 - 4),
                    new Point(ClientRectangle.Right - 5, ClientRectangle.Height / 2 + 4),
                    new Point(ClientRectangle.Right - 2, ClientRectangle.Height / 2),
                    new Point(ClientRectangle.Right - 5, ClientRectangle.Height / 2 - 4)
                                            };
                e.Graphics.DrawLines(System.Drawing.SystemPens.ControlDark, arrowPointsRight);
                e.Graphics.FillPolygon(System.Drawing.SystemBrushes.ControlDark, arrowPointsRight);
            }
            if (this.cursorTop)
            {
                // The top and bottom arrows use the same triangle turned on its side and centered
                // on Width/2.
                var arrowPointsTop = new Point[] {
                    new Point(ClientRectangle.Width / 2, ClientRectangle.Top + 1),
                    new Point(ClientRectangle.Width / 2 - 4, ClientRectangle.Top + 4 ),
                    new Point(ClientRectangle.Width / 2 + 4, ClientRectangle.Top + 4),
                    new Point(ClientRectangle.Width / 2, ClientRectangle.Top + 1),
                                               };
                e.Graphics.DrawLines(System.Drawing.SystemPens.ControlDark, arrowPointsTop);
                e.Graphics.FillPolygon(System.Drawing.SystemBrushes.ControlDark, arrowPointsTop);
            }
            if (this.cursorBottom)
            {
                var arrowPointsBottom = new Point[] {
                    new Point(ClientRectangle.Width / 2, ClientRectangle.Bottom - 2),
                    new Point(ClientRectangle.Width / 2 - 4, ClientRectangle.Bottom - 5),
                    new Point(ClientRectangle.Width / 2 + 4, ClientRectangle.Bottom - 5),
                    new Point(ClientRectangle.Width / 2, ClientRectangle.Bottom - 2)

                                               };
                e.Graphics.DrawLines(System.Drawing.SystemPens.ControlDark, arrowPointsBottom);
                e.Graphics.FillPolygon(System.Drawing.SystemBrushes.ControlDark, arrowPointsBottom);
            }
            base.OnPaint(e);
            // OnFocus is a plain public field, so setting it does not repaint the control by
            // itself.
            if (this.OnFocus)
            {
                using (System.Drawing.Pen p = new Pen(System.Drawing.Brushes.Black, 2f))
                    e.Graphics.DrawRectangle(p, this.ClientRectangle);
            }

        }

        /// <summary>
        /// IME状態エフェクト前回値
        /// </summary>
        private bool _prevIME;

        /// <summary>
        /// アクティブイメージ
        /// </summary>
        public Image ActiveImage = null;

        /// <summary>
        /// 標準イメージ
        /// </summary>
        private Image _defaultImage = null;

        /// <summary>
        /// IMEボタンかどうか
        /// </summary>
        private bool _imeButton = false;

        /// <summary>
        /// ボタンマクロ　
        /// </summary>
        private string _macro;

        /// <summary>
        /// ボタンマクロ種別
        /// </summary>
        public MacroType _MacroType;

        /// <summary>
        /// チェックボタンか否か
        /// </summary>
        public bool Checked = false;

        /// <summary>
        /// フォーカスされてるか否か
        /// </summary>
        public bool OnFocus = false;

        /// <summary>
        /// Back Color
        /// </summary>
        public Color BackColorBase = SystemColors.Control;

        /// <summary>
        /// Acts only for IME keys. _prevIME starts false, so an IME that is off from the start
        /// causes no change until it first turns on.
        /// </summary>
        private void _imeChecker_Tick(object sender, EventArgs e)
        {
            if (this.IMEButton)
            {
                var result = IMEChecker.GetImeMode();

                if (result != _prevIME)
                {
                    if (result)
                    {
                        base.BackColor = SystemColors.ActiveBorder;
                        // The image is swapped only when both images exist, and the current one is
                        // saved first so it can be restored.
                        if (this.ActiveImage != null && this.Image != null)
                        {
                            this._defaultImage = this.Image;
                            this.Image = this.ActiveImage;
                        }
                    }
                    else
                    {
                        // Restores the color last set through BackColor, not whatever was shown
                        // before the highlight.
                        base.BackColor = this.BackColorBase;
                        // _defaultImage is not cleared after the restore.
                        if (this._defaultImage != null)
                        {
                            this.Image = _defaultImage;
                        }
                    }
                    this._prevIME = result;
                }
            }
        }


        /// <summary>
        /// IME keys are skipped because the timer drives their look. true applies the highlight
        /// color and the active image; false puts back the saved image and BackColorBase.
        /// </summary>
        public void PushEffect(bool effect)
        {
            if (this.IMEButton == false)
            {
                if (effect)
                {
                    base.BackColor = SystemColors.ActiveBorder;
                    if (this.ActiveImage != null && this.Image != null)
                    {
                        this._defaultImage = this.Image;
                        this.Image = this.ActiveImage;
                    }
                }
                else
                {
                    if (_defaultImage != null)
                    {
                        this.Image = _defaultImage;
                    }
                    base.BackColor = this.BackColorBase;
                }
            }
        }


        /// <summary>
        /// Like PushEffect(true) but with a caller-chosen color; PushEffect(false) undoes it.
        /// </summary>
        public void PushEffect(Color effectColor)
        {
            if (this.IMEButton == false)
            {
                {
                    base.BackColor = effectColor;
                    if (this.ActiveImage != null && this.Image != null)
                    {
                        this._defaultImage = this.Image;
                        this.Image = this.ActiveImage;
                    }
                }
            }
        }

    }
}
