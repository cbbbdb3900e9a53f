/*
 * A fixed dialog that tells of a newer version on the update server. The caller sets VearsionNo
 * before showing it. The link opens the download page (Common.UpdateURL.DOWNLOAD); a check box
 * ticked when the dialog closes stores UpdateCheck = NODISPLAY, so no later start checks again.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace prireVan
{
	/// <summary>
	/// アップデート通知ダイアログ
	/// </summary>
	public class UpdateDialog : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Its text is set in Load from Properties.Resources.UpdateExist, because the designer
		/// leaves this label empty.
		/// </summary>
		private System.Windows.Forms.Label label_UpdateExist;
		/// <summary>
		/// Load fills this label from VearsionNo, so the caller must set VearsionNo before showing
		/// the dialog; a null version formats as nothing after "バージョン ".
		/// </summary>
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.LinkLabel linkLabel_Download;
		/// <summary>
		/// Only FormClosed reads this box, so ticking it changes nothing until the dialog closes.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox_NoDisplay;
		/// <summary>
		/// Its Cancel result, together with the form's CancelButton, closes the dialog on a click
		/// or on Esc, and either way FormClosed runs.
		/// </summary>
		private System.Windows.Forms.Button button_Close;
		
		/// <summary>
		/// サーバーにある新しいバージョン
		/// </summary>
		public string VearsionNo { get; set; }
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.label_UpdateExist = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.linkLabel_Download = new System.Windows.Forms.LinkLabel();
			this.checkBox_NoDisplay = new System.Windows.Forms.CheckBox();
			this.button_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_UpdateExist
			// 
			this.label_UpdateExist.Location = new System.Drawing.Point(12, 14);
			this.label_UpdateExist.Name = "label_UpdateExist";
			this.label_UpdateExist.Size = new System.Drawing.Size(296, 20);
			// 
			// label_Version
			// 
			this.label_Version.Location = new System.Drawing.Point(12, 40);
			this.label_Version.Name = "label_Version";
			this.label_Version.Size = new System.Drawing.Size(296, 20);
			// 
			// linkLabel_Download
			// 
			this.linkLabel_Download.Location = new System.Drawing.Point(12, 66);
			this.linkLabel_Download.Name = "linkLabel_Download";
			this.linkLabel_Download.Size = new System.Drawing.Size(296, 20);
			this.linkLabel_Download.TabIndex = 0;
			this.linkLabel_Download.TabStop = true;
			this.linkLabel_Download.Text = "ダウンロードページを開く";
			this.linkLabel_Download.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Download_LinkClicked);
			// 
			// checkBox_NoDisplay
			// 
			this.checkBox_NoDisplay.Location = new System.Drawing.Point(12, 96);
			this.checkBox_NoDisplay.Name = "checkBox_NoDisplay";
			this.checkBox_NoDisplay.Size = new System.Drawing.Size(296, 22);
			this.checkBox_NoDisplay.TabIndex = 1;
			this.checkBox_NoDisplay.Text = "今後アップデートを通知しない";
			this.checkBox_NoDisplay.UseVisualStyleBackColor = true;
			// 
			// button_Close
			// 
			this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Close.Location = new System.Drawing.Point(230, 128);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(78, 26);
			this.button_Close.TabIndex = 2;
			this.button_Close.Text = "閉じる";
			this.button_Close.UseVisualStyleBackColor = true;
			// 
			// UpdateDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(320, 166);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.checkBox_NoDisplay);
			this.Controls.Add(this.linkLabel_Download);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.label_UpdateExist);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateDialog";
			this.Text = "アップデート";
			this.Load += new System.EventHandler(this.UpdateDialog_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpdateDialog_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion
		
		public UpdateDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		// Form Loadイベント
		private void UpdateDialog_Load(object sender, System.EventArgs e)
		{
			label_UpdateExist.Text = Properties.Resources.UpdateExist;
			label_Version.Text = String.Format("バージョン {0}", VearsionNo);
		}

		// ダウンロードページを開く
		private void linkLabel_Download_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(Common.UpdateURL.DOWNLOAD);
		}

		// 閉じる時にチェックがあれば、以後アップデートを通知しない
		private void UpdateDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// This runs however the dialog closes, including the title-bar close box, so the tick
			// is honoured on every way out.
			if (checkBox_NoDisplay.Checked)
			{
				Properties.Settings.Default.UpdateCheck = Common.UpdateCheck.NODISPLAY;
				// Without Save the NODISPLAY value would last only until this run of the program
				// ends.
				Properties.Settings.Default.Save();
			}
		}
	}
}
