namespace DalvoDex.share.advertise
{
    partial class TCAdsenseControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adTimer = new System.Windows.Forms.Timer(this.components);
            this.linkAdsense = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // adTimer
            // 
            this.adTimer.Interval = 60000;
            this.adTimer.Tick += new System.EventHandler(this.adTimer_Tick);
            // 
            // linkAdsense
            // 
            this.linkAdsense.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(13)))), ((int)(((byte)(13)))));
            this.linkAdsense.DisabledLinkColor = System.Drawing.Color.Lime;
            this.linkAdsense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkAdsense.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.linkAdsense.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkAdsense.LinkColor = System.Drawing.Color.Red;
            this.linkAdsense.Location = new System.Drawing.Point(0, 0);
            this.linkAdsense.Name = "linkAdsense";
            this.linkAdsense.Size = new System.Drawing.Size(308, 59);
            this.linkAdsense.TabIndex = 0;
            this.linkAdsense.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkAdsense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAdsense_LinkClicked);
            // 
            // TCAdsenseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkAdsense);
            this.Name = "TCAdsenseControl";
            this.Size = new System.Drawing.Size(308, 59);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer adTimer;
        private System.Windows.Forms.LinkLabel linkAdsense;
    }
}
