/*
 * Borderless, always-on-top window that stays out of the taskbar. Its black background is also its
 * TransparencyKey, so only what the owning MediaPlayerForm draws through LabelPaint appears over
 * other windows. Painting is handed to mainForm, and any exception is written to the console so it
 * does not escape OnPaint. When the window loses activation it brings itself to the front again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoDex.player
{
    public class TransForm : Form
    {
        /// <summary>
        /// Null until the mainForm property is set. Until then OnPaint only paints the black,
        /// see-through background.
        /// </summary>
        private MediaPlayerForm _mainForm;
        private IContainer components = null;

        public MediaPlayerForm mainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }
        public TransForm()
        {
            this.InitializeComponent();

            // Double buffering with all painting done in WM_PAINT reduces flicker, and
            // ResizeRedraw repaints the whole client area on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Exceptions from LabelPaint are printed to the console and not rethrown, so a failed
            // draw leaves the frame partly painted instead of raising an error.
            try
            {
                if (this.mainForm != null)
                {
                    this.mainForm.LabelPaint(e);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

     

        private void TransForm_Deactivate(object sender, EventArgs e)
        {
            this.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BackColor and TransparencyKey are both black, so any pixel left black, including black
        /// drawn by LabelPaint, shows the windows behind.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TransForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(284, 263);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "TransForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.TransparencyKey = Color.Black;
            this.Deactivate += new EventHandler(this.TransForm_Deactivate);
            this.ResumeLayout(false);
        }
    }
}
