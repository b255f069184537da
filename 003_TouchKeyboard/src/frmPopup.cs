/*
 * Shows a small borderless popup beside a key button, holding the character for the current flick
 * direction. Show splits the button's Macro into five slash-separated entries and hides the popup
 * when the entry is unusable. Otherwise it sets the label text, sizes the popup to the button and
 * offsets it from the button's screen position in the chosen direction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TouchKeyboard
{
    class frmPopup : Form
    {
        const int WS_EX_NOACTIVATE = 0x8000000;

        // Override the CreateParams property
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // WS_EX_NOACTIVATE stops the popup from being activated when shown or clicked, so
                // focus stays where it was. The style is left off in the designer.
                if (this.DesignMode == false)
                {
                    p.ExStyle |= WS_EX_NOACTIVATE;
                }
                return p;
            }
        }

        private IContainer components;
        Label labelText;

        public frmPopup()
        {
            InitializeComponent();
        }

        public void Show(Form owner, LabelButton lb, int cursor)
        {
            // The macro must split into exactly five parts, indexed by cursor as center, left,
            // upper, right, lower. Any other count hides the popup.
            string[] chars = lb.Macro.Split('/');
            if (chars.Length != 5)
            {
                Hide();
                return;
            }

            string c = chars[cursor];
            if (c == "")
            {
                Hide();
                return;
            }

            if (c[0] == '*')
            {
                // "*{abc}" becomes "abc" by dropping the first two characters and the last one,
                // and "*x" becomes "x". Entries without '*' still show the popup, but with a blank
                // label.
                if (c[1] == '{')
                {
                    labelText.Text = c.Substring(2, c.Length - 3);
                }
                else
                {
                    labelText.Text = c.Substring(1);
                }
            }
            else
            {
                labelText.Text = "";
            }

            Point pt = owner.PointToScreen(lb.Location);
            Width = lb.Width;
            Height = lb.Height;
            labelText.Width = this.Width;
            labelText.Height = this.Height;
            labelText.Left = 0;
            labelText.Top = 0;

            switch (cursor)
            {
                case 0:     // center
                    Top = pt.Y;
                    Left = pt.X;
                    break;

                // Each case puts the popup, the same size as the button, flush against the
                // matching edge. For a button at screen (100, 200) that is 40 wide, the left case
                // gives Left 60 and Top 200.
                case 1:     // left
                    Top = pt.Y;
                    Left = pt.X - Width;
                    break;

                case 2:     // upper
                    Top = pt.Y - Height;
                    Left = pt.X;
                    break;

                case 3:     // right
                    Top = pt.Y;
                    Left = pt.X + lb.Width;
                    break;

                case 4:     // lower
                    Top = pt.Y + lb.Height;
                    Left = pt.X;
                    break;
            }

            // A popup that is already visible is only moved and relabelled. Show(owner) keeps it
            // owned by the keyboard form.
            if (!Visible)
            {
                Show(owner);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelText.ForeColor = System.Drawing.Color.White;
            this.labelText.Location = new System.Drawing.Point(12, 9);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(18, 23);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "あ";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelText.UseMnemonic = false;
            // 
            // frmPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.ClientSize = new System.Drawing.Size(42, 33);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmPopup";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
