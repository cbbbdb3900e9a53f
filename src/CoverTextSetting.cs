/*
 * A fixed dialog that chooses the font family of the text drawn on placeholder covers. It lists
 * the installed font families with the FontFamily setting selected. OK stores the chosen family,
 * saves the settings and closes with DialogResult.OK, so the caller redraws the covers; Cancel
 * closes with DialogResult.Cancel and changes nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace prireVan
{
	/// <summary>
	/// 表紙の文字の設定ダイアログ
	/// </summary>
	public class CoverTextSetting : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label_FontFamily;
		private System.Windows.Forms.ListBox listBox_FontFamily;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		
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
			this.label_FontFamily = new System.Windows.Forms.Label();
			this.listBox_FontFamily = new System.Windows.Forms.ListBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_FontFamily
			// 
			this.label_FontFamily.Location = new System.Drawing.Point(12, 12);
			this.label_FontFamily.Name = "label_FontFamily";
			this.label_FontFamily.Size = new System.Drawing.Size(256, 18);
			this.label_FontFamily.Text = "表紙に書く文字のフォント：";
			// 
			// listBox_FontFamily
			// 
			this.listBox_FontFamily.Location = new System.Drawing.Point(12, 34);
			this.listBox_FontFamily.Name = "listBox_FontFamily";
			this.listBox_FontFamily.Size = new System.Drawing.Size(256, 200);
			this.listBox_FontFamily.Sorted = true;
			this.listBox_FontFamily.TabIndex = 0;
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(106, 244);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(78, 26);
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(190, 244);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(78, 26);
			this.button_Cancel.TabIndex = 2;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// CoverTextSetting
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(280, 282);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.listBox_FontFamily);
			this.Controls.Add(this.label_FontFamily);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CoverTextSetting";
			this.ShowInTaskbar = false;
			this.Text = "表紙の文字の設定";
			this.Load += new System.EventHandler(this.CoverTextSetting_Load);
			this.ResumeLayout(false);
		}
		#endregion
		
		public CoverTextSetting()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		// Form Loadイベント
		private void CoverTextSetting_Load(object sender, System.EventArgs e)
		{
			// インストールされているフォントを一覧に表示し、現在の設定を選択
			using (InstalledFontCollection fonts = new InstalledFontCollection())
			{
				foreach (FontFamily family in fonts.Families)
				{
					// Mono lists a family once for each of its font files.
					if (!listBox_FontFamily.Items.Contains(family.Name))
						listBox_FontFamily.Items.Add(family.Name);
				}
			}
			listBox_FontFamily.SelectedItem = Properties.Settings.Default.FontFamily;
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// 選択したフォントを保存
			if (listBox_FontFamily.SelectedItem != null)
			{
				Properties.Settings.Default.FontFamily = (string)listBox_FontFamily.SelectedItem;
				Properties.Settings.Default.Save();
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
