/*
 * Shows one ad at a time as the text of a link label, taking items from the AdsenseWorker that the
 * host assigns. After init, a timer asks the worker for an item, shows its content for a minute,
 * then replaces it; when no item is available, it retries every ten seconds. Clicking the label
 * opens the item's URL.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace DalvoDex.share.advertise
{
    public partial class TCAdsenseControl : UserControl
    {
        private const string base_url = "http://ads.example/tcview.html";
        private const string ie_error = "/navcancl.htm";

        /// <summary>
        /// Assigned by the host; while it is null, every tick shows nothing and retries in ten
        /// seconds.
        /// </summary>
        public AdsenseWorker adsenseWorker { get; set; }

        private TCScheduleInfo currentScheduleInfo = null;

        public TCAdsenseControl()
        {
            InitializeComponent();

            this.adsenseWorker = null;
        }

        public void init()
        {
            linkAdsense.Text = "";
            currentScheduleInfo = null;
            
            // Overrides the designer's one-minute interval, so the first ad appears after ten
            // seconds.
            adTimer.Interval = 1000 * 10;
            adTimer.Enabled = true;
        }

        private void adTimer_Tick(object sender, EventArgs e)
        {
            TCScheduleInfo objScheduleInfo = null;
            // The timer stays off while the tick runs, so the message pumping below cannot start a
            // second tick; the interval chosen below applies when the timer restarts.
            adTimer.Enabled = false;

            linkAdsense.Text = "";
            currentScheduleInfo = null;

            // Pumps messages so the cleared label repaints before the worker is queried.
            Application.DoEvents();

            if (adsenseWorker != null)
            {
                objScheduleInfo = adsenseWorker.select();
            }

            if (objScheduleInfo != null)
            {
                currentScheduleInfo = objScheduleInfo;

                //テキスト出力 
                linkAdsense.Text = currentScheduleInfo.content;

                //1分後にポップアップ消す
                adTimer.Interval = 1000 * 60 * 1;
            }
            else
            {
                //取れなかった場合は10秒後に再度
                adTimer.Interval = 1000 * 10;
            }

            adTimer.Enabled = true;
        }

        public void close()
        {
            adTimer.Enabled = false;
        }

        private void linkAdsense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //ブラウザ起動
            if (currentScheduleInfo != null)
            {
                Uri uri;
                // Only absolute http or https URLs are opened; any other value is ignored.
                if (Uri.TryCreate(currentScheduleInfo.url, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }
        }
    }
}
