/*
 * Small bordered user control whose background colour is its value. Clicking it opens a
 * ColorDialog seeded with the current colour, and confirming replaces the background, which the
 * Color property reads and writes directly.
 */
namespace TouchKeyboard
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucColorChoice : UserControl
    {
        private ColorDialog colorDialog;
        private IContainer components;

        public ucColorChoice()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.colorDialog = new ColorDialog();
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BorderStyle = BorderStyle.FixedSingle;
            base.Name = "ucColorChoice";
            base.Size = new Size(46, 41);
            base.MouseClick += new MouseEventHandler(this.ucColorChoice_MouseClick);
            base.ResumeLayout(false);
        }

        private void ucColorChoice_MouseClick(object sender, MouseEventArgs e)
        {
            this.colorDialog.Color = base.BackColor;
            // Cancelling the dialog leaves the colour unchanged; the dialog is shown as owned by
            // this control.
            if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                base.BackColor = this.colorDialog.Color;
            }
        }

        public Color Color
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
    }
}
