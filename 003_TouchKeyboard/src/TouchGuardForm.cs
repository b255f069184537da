/*
 * Covers the primary screen's working area with a borderless, topmost, almost transparent window
 * that does not take activation, and owns the ButtonForm it creates on load. A timer cuts a square
 * hole around the cursor out of the window's region and removes the hole three seconds after the
 * cursor stops. Hiding the button form or calling ToggleOnOff switches the cover between opacity 0
 * and OPACITY.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TouchKeyboard
{
    public partial class TouchGuardForm : Form
    {
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private ButtonForm _mainForm;
        private double OPACITY = 0.01;
        private Point _lastCursorPos;
        private int _areaSize = 100;
        private DateTime _lastMove = DateTime.Now;
        private bool _window = false;
        public TouchGuardForm()
        {
            InitializeComponent();
     
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!this.DesignMode)
                {
                    // Clicks on the cover do not activate it; the style is left off in the
                    // designer.
                    cp.ExStyle |= WS_EX_NOACTIVATE;
                }
                return cp;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            _areaSize = Setting.Instance.CursorAreaSize;
            timerCursorWatch.Interval = Setting.Instance.CursorWatchInterval;

            TopMost = true;

            //フォームの位置とサイズを画面いっぱいにする
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            Left = Screen.PrimaryScreen.WorkingArea.Left;
            Top = Screen.PrimaryScreen.WorkingArea.Top;

            //背景を白にする
            BackColor = Color.FromArgb(255, 255, 255);

            //マウスイベント監視タイマースタート
            timerCursorWatch.Enabled = true;

            Opacity = OPACITY;
            TopMost = true;

            _mainForm = new ButtonForm();
            _mainForm.OnChangeHide += new ButtonForm.ChangeHide(_mainForm_OnChangeHide);
            _mainForm.TouchGuardForm = this;
            _mainForm.ShowInTaskbar = Setting.Instance.ShowInTaskbar;
            // Show(this) makes the cover the owner, so the button form stays above it.
            _mainForm.Show(this);

        }

        void _mainForm_OnChangeHide(bool Hide)
        {
            if (Hide)
            {
                Opacity = 0;
            }
            else
            {
                Opacity = OPACITY;
            }
        }

        public void ToggleOnOff()
        {
            if (Opacity != 0)
            {
                Opacity = 0;
            }
            else
            {
                Opacity = OPACITY;
            }
        }

        // マウス カーソル位置の監視タイマイベント
        private void timerCursorWatch_Tick(object sender, EventArgs e)
        {
            GraphicsPath g = new GraphicsPath();
            Point curPos = PointToClient(Cursor.Position);
            //マウスカーソル位置がすでに確認済みかどうか
            if (curPos != _lastCursorPos)
            {
                _window = true;
                _lastCursorPos = curPos;
                _lastMove = DateTime.Now;
                // The square is centred on the cursor: with _areaSize 100 and the cursor at (500,
                // 300) it spans x 450 to 550 and y 250 to 350. Under the path's default alternate
                // fill mode, the overlap of the two rectangles is excluded, which makes the square
                // a hole.
                int s = _areaSize / 2;
                g.AddRectangle(new Rectangle(0, 0, Width, Height));  // 画面の範囲
                g.AddRectangle(new Rectangle(curPos.X - s, curPos.Y - s, _areaSize, _areaSize));    // マウスカーソル位置周囲のh範囲
                Region = new Region(g);
                // The cover closes once the button form is disposed, but this is checked only on
                // ticks where the cursor has moved.
                if (_mainForm != null && _mainForm.IsDisposed)
                {
                    Close();
                }
            }
            else
            {
                // _window makes the hole close once per stop, not on every idle tick.
                if ((DateTime.Now - _lastMove).TotalMilliseconds > 3000 && _window)
                {
                    g.AddRectangle(new Rectangle(0, 0, Width, Height));  // 画面の範囲
                    Region = new Region(g);
                    _window = false;
                }
            }
            g.Dispose();
        }
    }
}
