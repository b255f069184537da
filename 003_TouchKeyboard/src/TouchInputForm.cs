/*
 * Form base that, once TouchEnabled is set, turns raw touch callbacks from a RawTouchInput bound
 * to its window handle into down, move and up events. WndProc hands every window message to that
 * RawTouchInput. Each report it raises is scaled from device units (0..TouchXMax, 0..TouchYMax) to
 * screen pixels according to the display rotation, converted into client coordinates and matched
 * against a per-contact TouchData slot to decide which event to raise. An error from the raw
 * source disables touch and is passed on through OnTouchError.
 */
namespace TouchKeyboard
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class TouchInputForm : Form
    {
        protected RawTouchInput _rawInput;
        private bool _touchEnabled;
        private List<TouchData> TouchDataList;
        /// <summary>
        /// When false, reports whose ContactId is not 0 are dropped, but only after OnRawTouch has
        /// already been raised for them.
        /// </summary>
        public bool isUseMultiTouch = true;
        public string TargetClassName = "";

        /// <summary>
        /// TouchEnabled is set while _rawInput is still null, so the setter only stores false. Ten
        /// slots are created, so contact IDs 0 to 9 are tracked and higher ones are ignored.
        /// </summary>
        public TouchInputForm()
        {
            this.TouchEnabled = false;
            this.TouchXMax = 4095.0;
            this.TouchYMax = 4095.0;
            this.TouchDataList = new List<TouchData>();
            for (int i = 0; i < 10; i++)
            {
                this.TouchDataList.Add(new TouchData());
            }
        }

        private void _raw_OnRawTouch(RawTouchInput.TouchEventArgs e)
        {
            if (!this.TouchEnabled)
            {
                return;
            }
            // Raised before mapping and filtering, so subscribers also see reports for contacts
            // that are ignored further down.
            this.RaiseOnRawTouch(e);
            Point location = new Point();
            Rectangle bounds;
            switch (SystemInformation.ScreenOrientation)
            {
                // Rotated 90 degrees: device X drives screen Y, and device Y, flipped, drives
                // screen X, scaled by the primary screen size. With a 1080x1920 screen and both
                // maxima at 4095, X 2048 and Y 1024 give ((4095-1024)*1080/4095, 2048*1920/4095) =
                // (809, 960).
                case ScreenOrientation.Angle90:
                {
                    int height = Screen.PrimaryScreen.Bounds.Height;
                    int width = Screen.PrimaryScreen.Bounds.Width;
                    double scaleX = height / this.TouchXMax;
                    double scaleY = width / this.TouchYMax;
                    location = new Point((int) ((this.TouchYMax - e.TouchReport.YData) * scaleY), (int) (e.TouchReport.XData * scaleX));
                    break;
                }
                // Mirror of the 90-degree case: device Y maps straight to screen X, and device X
                // is flipped onto screen Y.
                case ScreenOrientation.Angle270:
                {
                    int height = Screen.PrimaryScreen.Bounds.Height;
                    int width = Screen.PrimaryScreen.Bounds.Width;
                    double scaleX = height / this.TouchXMax;
                    double scaleY = width / this.TouchYMax;
                    location = new Point((int) (e.TouchReport.YData * scaleY), (int) ((this.TouchXMax - e.TouchReport.XData) * scaleX));
                    break;
                }
                // Upside down: both axes are flipped, so X 0 lands on the right edge.
                case ScreenOrientation.Angle180:
                {
                    int width = Screen.PrimaryScreen.Bounds.Width;
                    int height = Screen.PrimaryScreen.Bounds.Height;
                    double scaleX = width / this.TouchXMax;
                    double scaleY = height / this.TouchYMax;
                    location = new Point((int) ((this.TouchXMax - e.TouchReport.XData) * scaleX), (int) ((this.TouchYMax - e.TouchReport.YData) * scaleY));
                    break;
                }
                // Unrotated: scales by the screen holding the form. If that lookup throws, the
                // message goes to the console and the location stays (0,0). On a 1920-wide screen,
                // X 2048 of 4095 maps to 960.
                default:
                    location = new Point();
                    try
                    {
                        bounds = Screen.FromControl(this).Bounds;
                        double scaleX = bounds.Width / this.TouchXMax;
                        double scaleY = bounds.Height / this.TouchYMax;
                        location = new Point((int) (e.TouchReport.XData * scaleX), (int) (e.TouchReport.YData * scaleY));
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine(exception.Message);
                    }
                    break;
            }
            // Adds the origin of the form's screen to turn the screen-relative point into desktop
            // coordinates. This absolute point is also what GetTouchControl hit-tests.
            bounds = Screen.FromControl(this).Bounds;
            location = new Point(bounds.X + location.X, bounds.Y + location.Y);
            Point clientLocation = base.PointToClient(location);
            TouchEventArgs args = new TouchEventArgs {
                Location = clientLocation,
                ContactID = e.TouchReport.ContactId
            };
            if (!this.isUseMultiTouch && (e.TouchReport.ContactId != 0))
            {
                return;
            }
            // IDs beyond the ten slots are ignored, which also keeps the list index in range.
            if (e.TouchReport.ContactId >= this.TouchDataList.Count)
            {
                return;
            }
            TouchData data = this.TouchDataList[e.TouchReport.ContactId];
            if (e.TouchReport.Status == 1)
            {
                // The first pressed report for a slot is a touch-down: the position is stored and
                // the child control under the point is captured. Later moves and the touch-up keep
                // reporting that control even if the finger leaves it.
                if (!data.TouchState)
                {
                    data.TouchState = true;
                    data.LastTouchX = clientLocation.X;
                    data.LastTouchY = clientLocation.Y;
                    Control touchControl = this.GetTouchControl(location);
                    args.TouchControl = touchControl;
                    data.LastTouchControl = touchControl;
                    this.RaiseOnTouchDown(args);
                }
                else if ((clientLocation.X != data.LastTouchX) || (clientLocation.Y != data.LastTouchY))
                {
                    args.TouchControl = data.LastTouchControl;
                    // A move is raised only when the client position changed by at least one
                    // pixel. XMove and YMove are old minus new, so going from (100,50) to (90,60)
                    // gives XMove 10 and YMove -10.
                    TouchMoveEventArgs moveArgs = new TouchMoveEventArgs {
                        TouchControl = data.LastTouchControl,
                        Location = clientLocation,
                        OldLocation = new Point(data.LastTouchX, data.LastTouchY),
                        XMove = data.LastTouchX - clientLocation.X,
                        YMove = data.LastTouchY - clientLocation.Y,
                        ContactID = e.TouchReport.ContactId
                    };
                    data.LastTouchY = clientLocation.Y;
                    data.LastTouchX = clientLocation.X;
                    this.RaiseOnTouchMove(moveArgs);
                }
            }
            else if (e.TouchReport.Status == 0)
            {
                // Every status 0 raises a touch-up, even when the slot was not down, in which case
                // TouchControl is null. Clearing TouchState makes the next pressed report a new
                // touch-down.
                args.TouchControl = data.LastTouchControl;
                this.RaiseOnTouchUp(args);
                data.LastTouchControl = null;
                data.TouchState = false;
            }
        }

        private void _rawInput_OnRawTouchError(string error)
        {
            // Disabling detaches both handlers before the error is raised, so no further raw
            // touches reach this form until touch is enabled again.
            this.TouchEnabled = false;
            this.RaiseOnTouchError(error);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.ClientSize = new Size(807, 524);
            base.Name = "TouchInputForm";
            base.ResumeLayout(false);
        }

        private void RaiseOnRawTouch(RawTouchInput.TouchEventArgs e)
        {
            if (this.OnRawTouch != null)
            {
                this.OnRawTouch(e);
            }
        }

        private void RaiseOnTouchDown(TouchEventArgs e)
        {
            if (this.OnTouchDown != null)
            {
                this.OnTouchDown(e);
            }
        }

        private void RaiseOnTouchError(string errMsg)
        {
            if (this.OnTouchError != null)
            {
                this.OnTouchError(errMsg);
            }
        }

        private void RaiseOnTouchMove(TouchMoveEventArgs e)
        {
            if (this.OnTouchMove != null)
            {
                this.OnTouchMove(e);
            }
        }

        private void RaiseOnTouchUp(TouchEventArgs e)
        {
            if (this.OnTouchUp != null)
            {
                this.OnTouchUp(e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Before the first enable, _rawInput is null and messages pass straight through. After
            // a disable, it still receives messages, but the form's handlers are detached.
            if (this._rawInput != null)
            {
                this._rawInput.ProcessMessage(m);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Device coordinate treated as the far screen edge; readings are scaled by screen size
        /// divided by this value.
        /// </summary>
        public double TouchXMax { get; set; }

        public double TouchYMax { get; set; }

        public bool TouchEnabled
        {
            get
            {
                return this._touchEnabled;
            }
            set
            {
                if (value && (this._rawInput == null))
                {
                    this._rawInput = new RawTouchInput(base.Handle, this.TargetClassName);
                }
                if (value)
                {
                    this._rawInput.TargetClassName = this.TargetClassName;
                    // Removing before adding keeps repeated enables from attaching each handler
                    // twice; removing a delegate that is not attached does nothing.
                    this._rawInput.OnRawTouch -= new RawTouchInput.TouchEvent(this._raw_OnRawTouch);
                    this._rawInput.OnRawTouchError -= new RawTouchInput.TouchErrorEvent(this._rawInput_OnRawTouchError);
                    this._rawInput.OnRawTouch += new RawTouchInput.TouchEvent(this._raw_OnRawTouch);
                    this._rawInput.OnRawTouchError += new RawTouchInput.TouchErrorEvent(this._rawInput_OnRawTouchError);
                }
                if (!value && (this._rawInput != null))
                {
                    this._rawInput.OnRawTouch -= new RawTouchInput.TouchEvent(this._raw_OnRawTouch);
                    this._rawInput.OnRawTouchError -= new RawTouchInput.TouchErrorEvent(this._rawInput_OnRawTouchError);
                }
                this._touchEnabled = value;
            }
        }

        public event RawTouch OnRawTouch;

        public event TouchDown OnTouchDown;

        public event TouchError OnTouchError;

        public event TouchMove OnTouchMove;

        public event TouchUp OnTouchUp;

        /// <summary>
        /// Hit-tests only direct children, in Controls collection order, by converting the screen
        /// point into each child's client area. The first match wins, nested controls are not
        /// searched, and null is returned when no child contains the point.
        /// </summary>
        private Control GetTouchControl(Point screenPoint)
        {
            foreach (Control control in this.Controls)
            {
                Point point = control.PointToClient(screenPoint);
                if (control.ClientRectangle.Contains(point))
                {
                    return control;
                }
            }
            return null;
        }

        public delegate void RawTouch(RawTouchInput.TouchEventArgs e);

        public delegate void TouchDown(TouchEventArgs e);

        public delegate void TouchError(string errorMsg);

        public delegate void TouchMove(TouchMoveEventArgs e);

        public delegate void TouchUp(TouchEventArgs e);

        public class TouchEventArgs : EventArgs
        {
            public Point Location;
            public int ContactID;
            public Control TouchControl;

            public int X
            {
                get
                {
                    return this.Location.X;
                }
            }

            public int Y
            {
                get
                {
                    return this.Location.Y;
                }
            }
        }

        public class TouchMoveEventArgs : TouchInputForm.TouchEventArgs
        {
            public Point OldLocation;

            public int XMove { get; set; }

            public int YMove { get; set; }
        }

        /// <summary>
        /// Per-contact state: -1 marks a position never recorded, and TouchState tells a new press
        /// apart from a move.
        /// </summary>
        private class TouchData
        {
            public int LastTouchX = -1;
            public int LastTouchY = -1;
            public Control LastTouchControl;
            public bool TouchState;
        }
    }
}
