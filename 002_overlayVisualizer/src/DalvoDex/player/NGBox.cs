/*
 * Dialog that edits one NG rule made of a type (ID or comment), a text and a regular-expression
 * flag. When an NGInfo is given, init fills the controls from it; the parameterless path starts
 * with ngInfo null. Pressing OK runs validate, and only when it passes does setBoxInfo copy the
 * controls back into ngInfo, creating a new NGInfo if none was given. The caller reads ngInfo
 * after the dialog closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player.utils;

namespace DalvoDex.player {
    /// <summary>
    /// NG登録ダイアログクラス
    /// </summary>
    public class NGBox : Form {

        private System.ComponentModel.IContainer components = null;
        private CheckBox chkRegExp;
        private TextBox txtNGText;
        private Label label34;
        private ComboBox cmbNGType;
        private Label label33;
        private Button btnOk;
        private Button btnCancel;
        
        /// <summary>
        /// NG情報
        /// </summary>
        public DalvoDex.overlay.data.NGInfo ngInfo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NGBox() {
            InitializeComponent();
            // Null here makes setBoxInfo create a fresh NGInfo, so this path yields a new NGInfo
            // instead of editing one.
            ngInfo = null;
        }

        /// <summary>
        /// NG一覧を指定してコンストラクタ
        /// </summary>
        public NGBox(ListView ngListView) : this() {
        }

        /// <summary>
        /// NG一覧とNG情報を指定してコンストラクタ
        /// </summary>
        public NGBox(ListView ngListView, NGInfo ngInfo) : this(ngInfo) {
        }

        /// <summary>
        /// NG情報を指定してコンストラクタ
        /// </summary>
        /// <param name="ngInfo">NG情報</param>
        public NGBox(NGInfo ngInfo) {
            InitializeComponent();
            this.ngInfo = ngInfo;
            // init reads ngInfo right away, so the object passed here must not be null.
            init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void init() {
            // Indexes 0 and 1 follow the combo's item order, ID then comment; a type outside these
            // two leaves the selection at -1, which validate rejects.
            switch (ngInfo.ngType) {
                case NGInfoType.id:
                    cmbNGType.SelectedIndex = 0;
                    break;
                case NGInfoType.comment:
                    cmbNGType.SelectedIndex = 1;
                    break;
            }
            txtNGText.Text = ngInfo.text;
            chkRegExp.Checked = ngInfo.isRegExp;
        }

        /// <summary>
        /// 画面表示を編集用の情報にセットする
        /// </summary>
        public void setBoxInfo() {
            
            if (ngInfo == null) { //NG情報のインスタンスが無い場合は作成する
                ngInfo = new NGInfo();
            }
            // Mirrors init's mapping; with index -1 ngType would keep its previous value, but OK
            // only reaches this after validate has ruled that case out.
            switch (cmbNGType.SelectedIndex) {
                case 0:
                    ngInfo.ngType = NGInfoType.id;
                    break;
                case 1:
                    ngInfo.ngType = NGInfoType.comment;
                    break;
            }
            // The text is stored untrimmed even though validate checks its trimmed length.
            ngInfo.text = txtNGText.Text;
            ngInfo.isRegExp = chkRegExp.Checked;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>エラーメッセージ（正常時はnull）</returns>
        public String validate() {
            String msg = null;
            
            if (cmbNGType.SelectedIndex == -1) {
                msg = "種別を指定してください。";
                return msg;
            }
            // Whitespace-only text counts as empty.
            if (txtNGText.Text.Trim().Length == 0) {
                msg = "設定内容を指定してください。";
                return msg;
            }
            return null;
        }

        /// <summary>
        /// OKボタン押下時イベント
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント</param>
        private void btnOk_Click(object sender, EventArgs e) {
            string msg = validate();
            if (msg != null) {
                MessageDlgUtil.ShowErrorMessage(this, msg, this.Text);
                // btnOk carries DialogResult.OK, which would close the dialog after this handler;
                // resetting it to None keeps the dialog open so the input can be corrected.
                this.DialogResult = DialogResult.None;
                return;
            }
            setBoxInfo();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the combo items fixes the index mapping used by init and setBoxInfo; the
        /// text box accepts at most 100 characters.
        /// </summary>
        private void InitializeComponent() {
            this.chkRegExp = new System.Windows.Forms.CheckBox();
            this.txtNGText = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cmbNGType = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkRegExp
            // 
            this.chkRegExp.AutoSize = true;
            this.chkRegExp.Location = new System.Drawing.Point(14, 66);
            this.chkRegExp.Name = "chkRegExp";
            this.chkRegExp.Size = new System.Drawing.Size(124, 16);
            this.chkRegExp.TabIndex = 9;
            this.chkRegExp.Text = "正規表現を使用する";
            this.chkRegExp.UseVisualStyleBackColor = true;
            // 
            // txtNGText
            // 
            this.txtNGText.Location = new System.Drawing.Point(85, 41);
            this.txtNGText.MaxLength = 100;
            this.txtNGText.Name = "txtNGText";
            this.txtNGText.Size = new System.Drawing.Size(198, 19);
            this.txtNGText.TabIndex = 8;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 44);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(53, 12);
            this.label34.TabIndex = 7;
            this.label34.Text = "設定内容";
            // 
            // cmbNGType
            // 
            this.cmbNGType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNGType.FormattingEnabled = true;
            this.cmbNGType.Items.AddRange(new object[] {
            "ID",
            "コメント"});
            this.cmbNGType.Location = new System.Drawing.Point(85, 12);
            this.cmbNGType.Name = "cmbNGType";
            this.cmbNGType.Size = new System.Drawing.Size(198, 20);
            this.cmbNGType.TabIndex = 6;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(12, 14);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(29, 12);
            this.label33.TabIndex = 5;
            this.label33.Text = "種別";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(43, 88);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(95, 27);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(160, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 27);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // NGBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 128);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkRegExp);
            this.Controls.Add(this.txtNGText);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.cmbNGType);
            this.Controls.Add(this.label33);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NGBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NG設定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
