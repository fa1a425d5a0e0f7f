/*
 * Shows a fixed dialog that lists DVD tracks in a checked list so the user can pick which tracks
 * are comment targets. Either constructor fills the list from a track list, given directly or
 * taken from an EditDvdFavorite, and checks each item whose commentTarget is set. OK refuses to
 * close the dialog while nothing is checked. After the dialog closes, the caller must call
 * setDVDTrackList to copy the check states back onto the same TrackInfo objects, matched by list
 * position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DalvoDex.player.core;
using DalvoDex.player.data;

namespace DalvoDex.player
{

    /// <summary>
    /// DVD再生のときに表示されるダイアログを管理するクラス
    /// </summary>
    public class DVDDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by the list constructor and null when a favorite is being edited;
        /// setDVDTrackList uses this to choose which list to write back to.
        /// </summary>
        private List<TrackInfo> trackList;
        private EditDvdFavorite editFavorite;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckedListBox lstDVDTrack;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer;
        private Label label1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trackList">DVDのトラックリスト</param>
        public DVDDlg( List<TrackInfo> trackList )
        {
            InitializeComponent();

            this.trackList = trackList;
            this.editFavorite = null;

            setDVDInfo(trackList);
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        /// <param name="editFavorite">お気に入り編集</param>
        public DVDDlg(EditDvdFavorite editFavorite)
        {
            InitializeComponent();

            this.trackList = null;
            this.editFavorite = editFavorite;

            setDVDInfo(editFavorite.trackList);
        }

        /// <summary>
        /// DVD情報設定
        /// </summary>
        /// <param name="trackList">トラックリスト</param>
        private void setDVDInfo(List<TrackInfo> trackList)
        {
            for (int i = 0; i < trackList.Count; i++)
            {
                TrackInfo trackInfo = trackList[i];

                // Items are added in list order, so item index i always pairs with trackList[i],
                // and setDVDTrackList depends on that pairing. The text is the track name followed
                // by its source URL in parentheses.
                int index = lstDVDTrack.Items.Add(trackInfo.TrackName + "(" + trackInfo.SourceURL + ")");

                if (trackInfo.commentTarget)
                {
                    lstDVDTrack.SetItemChecked(index, true);
                }
                else
                {
                    lstDVDTrack.SetItemChecked(index, false);
                }

            }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (lstDVDTrack.CheckedIndices.Count == 0)
            {
                MessageBox.Show(this, "コメント対象のトラックを選択してください。" );
                // Setting DialogResult back to None cancels the close that the button's OK
                // DialogResult would otherwise cause, so the dialog stays open until at least one
                // track is checked.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// DVDトラックリスト設定
        /// </summary>
        public void setDVDTrackList()
        {
            TrackInfo trackInfo;

            if ( trackList != null)
            {
                // Writes each item's check state onto the TrackInfo at the same index. Unchecked
                // items are set to false rather than left as they were.
                for (int i = 0; i < lstDVDTrack.Items.Count; i++)
                {
                    trackInfo = trackList[i];
                    if ( lstDVDTrack.GetItemChecked( i ) )
                    {
                        trackInfo.commentTarget = true;
                    }
                    else
                    {
                        trackInfo.commentTarget = false;
                    }
                }
            }
            else if (editFavorite != null)
            {
                // The same write-back, done against the favorite's track list. If neither source
                // is set, nothing is changed.
                for (int i = 0; i < editFavorite.trackList.Count; i++)
                {
                    trackInfo = editFavorite.trackList[i];
                    if (lstDVDTrack.GetItemChecked(i))
                    {
                        trackInfo.commentTarget = true;
                    }
                    else
                    {
                        trackInfo.commentTarget = false;
                    }
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstDVDTrack = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(256, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "コメントの対象とするDVDのトラックを選択してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "DVDトラック一覧";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(88, 357);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(84, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(272, 357);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lstDVDTrack
            // 
            this.lstDVDTrack.FormattingEnabled = true;
            this.lstDVDTrack.Location = new System.Drawing.Point(12, 73);
            this.lstDVDTrack.Name = "lstDVDTrack";
            this.lstDVDTrack.Size = new System.Drawing.Size(423, 256);
            this.lstDVDTrack.TabIndex = 8;
            // 
            // DVDDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 415);
            this.Controls.Add(this.lstDVDTrack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DVDDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DVDチャプター一覧";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
