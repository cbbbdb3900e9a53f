/*
 * A fixed dialog that shows one book's title, author, publisher, publication date and cover. The
 * caller fills the public bookdata and cover fields before showing it. The Load handler then
 * copies them into the labels and fits the picture box to the cover. The Close button disposes the
 * cover image before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace prireVan
{
	/// <summary>
	/// BookDataInfo の概要の説明です。
	/// </summary>
	public class BookDataInfo : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox_CoverImage;
		private System.Windows.Forms.Label label_Title;
		private System.Windows.Forms.Label label_Author;
		private System.Windows.Forms.Label label_Publisher;
		private System.Windows.Forms.Label label_publicationdates;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.Label label_PublisherText;
		private System.Windows.Forms.Label label_TitleText;
		private System.Windows.Forms.Label label_AuthorText;
		private System.Windows.Forms.Label label_publicationdatesText;
		/// <summary>
		/// Cover to display. It must be set before the form loads, because SetBookDataInfo reads
		/// its size, and the Close button disposes it.
		/// </summary>
		public System.Drawing.Image cover;
		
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookDataInfo));
			this.label_Title = new System.Windows.Forms.Label();
			this.label_Author = new System.Windows.Forms.Label();
			this.label_Publisher = new System.Windows.Forms.Label();
			this.label_publicationdates = new System.Windows.Forms.Label();
			this.button_Close = new System.Windows.Forms.Button();
			this.pictureBox_CoverImage = new System.Windows.Forms.PictureBox();
			this.label_PublisherText = new System.Windows.Forms.Label();
			this.label_TitleText = new System.Windows.Forms.Label();
			this.label_AuthorText = new System.Windows.Forms.Label();
			this.label_publicationdatesText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_CoverImage)).BeginInit();
			this.SuspendLayout();
			// 
			// label_Title
			// 
			resources.ApplyResources(this.label_Title, "label_Title");
			this.label_Title.Name = "label_Title";
			// 
			// label_Author
			// 
			resources.ApplyResources(this.label_Author, "label_Author");
			this.label_Author.Name = "label_Author";
			// 
			// label_Publisher
			// 
			resources.ApplyResources(this.label_Publisher, "label_Publisher");
			this.label_Publisher.Name = "label_Publisher";
			// 
			// label_publicationdates
			// 
			resources.ApplyResources(this.label_publicationdates, "label_publicationdates");
			this.label_publicationdates.Name = "label_publicationdates";
			// 
			// button_Close
			// 
			this.button_Close.AutoEllipsis = true;
			resources.ApplyResources(this.button_Close, "button_Close");
			this.button_Close.Name = "button_Close";
			this.button_Close.UseVisualStyleBackColor = true;
			this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
			// 
			// pictureBox_CoverImage
			// 
			this.pictureBox_CoverImage.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pictureBox_CoverImage, "pictureBox_CoverImage");
			this.pictureBox_CoverImage.Name = "pictureBox_CoverImage";
			this.pictureBox_CoverImage.TabStop = false;
			// 
			// label_PublisherText
			// 
			this.label_PublisherText.AutoEllipsis = true;
			resources.ApplyResources(this.label_PublisherText, "label_PublisherText");
			this.label_PublisherText.Name = "label_PublisherText";
			this.label_PublisherText.UseMnemonic = false;
			// 
			// label_TitleText
			// 
			this.label_TitleText.AutoEllipsis = true;
			resources.ApplyResources(this.label_TitleText, "label_TitleText");
			this.label_TitleText.Name = "label_TitleText";
			this.label_TitleText.UseMnemonic = false;
			// 
			// label_AuthorText
			// 
			this.label_AuthorText.AutoEllipsis = true;
			resources.ApplyResources(this.label_AuthorText, "label_AuthorText");
			this.label_AuthorText.Name = "label_AuthorText";
			this.label_AuthorText.UseMnemonic = false;
			// 
			// label_publicationdatesText
			// 
			this.label_publicationdatesText.AutoEllipsis = true;
			resources.ApplyResources(this.label_publicationdatesText, "label_publicationdatesText");
			this.label_publicationdatesText.Name = "label_publicationdatesText";
			this.label_publicationdatesText.UseMnemonic = false;
			// 
			// BookDataInfo
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label_publicationdatesText);
			this.Controls.Add(this.label_AuthorText);
			this.Controls.Add(this.label_TitleText);
			this.Controls.Add(this.label_PublisherText);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.label_publicationdates);
			this.Controls.Add(this.label_Publisher);
			this.Controls.Add(this.label_Author);
			this.Controls.Add(this.label_Title);
			this.Controls.Add(this.pictureBox_CoverImage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BookDataInfo";
			this.Load += new System.EventHandler(this.BookDataInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_CoverImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		// 選択された書籍情報
		public BookData bookdata = new BookData();
		
		public BookDataInfo()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		// Form Loadイベント
		private void BookDataInfo_Load(object sender, System.EventArgs e)
		{
			// The labels are filled here rather than in the constructor because the caller assigns
			// bookdata and cover only after construction.
			SetBookDataInfo();
		}

		private void button_Close_Click(object sender, System.EventArgs e)
		{
			cover.Dispose();
			pictureBox_CoverImage.Image.Dispose();
			this.Close();
		}
		
		/// <summary>
		/// 書籍情報の取得
		/// </summary>
		private void SetBookDataInfo()
		{
			//発行日の設定
			string pubdate = "";
			// A date equal to DateTime.MinValue, which is the value of an unset DateTime, is shown
			// blank instead of being formatted.
			if (DateTime.Compare(DateTime.MinValue, bookdata.PUBLICATIONDATES) < 0)
			{
				pubdate = bookdata.PUBLICATIONDATES.ToString("yyyy年MM月dd日");
			}
			else
			{
				pubdate = string.Empty;
			}
			
			label_TitleText.Text = bookdata.TITLE;						//タイトルをセット
			// Commas in the stored author string are shown as spaces, so "A,B" appears as "A B".
			label_AuthorText.Text = bookdata.AUTHOR.Replace(",", " ");	//作者をセット
			label_PublisherText.Text = bookdata.PUBLISHER;				//出版社をセット
			label_publicationdatesText.Text = pubdate;					//発行日をセット

			// 表紙画像の設定
			int COVER_W = 0;
			// Each side of the picture box shrinks to the cover's side when the cover is smaller,
			// and otherwise keeps the box's designed side. A 100×300 cover in a 200×250 box gives
			// a 100×250 box.
			int COVER_H = 0;
			// 表紙画像の幅設定
			if (cover.Size.Width < this.pictureBox_CoverImage.Size.Width)				//表紙画像と仮画像サイズ比較
				COVER_W = cover.Size.Width;												//表紙画像のサイズをセット
			else
				COVER_W = this.pictureBox_CoverImage.Size.Width;						//仮画像のサイズをセット
			// 表紙画像の高さ設定
			if (cover.Size.Height < this.pictureBox_CoverImage.Size.Height)				//表紙画像と仮画像サイズ比較
				COVER_H = cover.Size.Height;											//表紙画像のサイズをセット
			else
				COVER_H = this.pictureBox_CoverImage.Size.Height;						//仮画像のサイズをセット
			// 表紙画像のレイアウトセット
			int COVER_X = (this.Size.Width - COVER_W) / 2;								//ウィンドウ左右の中央にセット
			// The left edge is the window width minus the box's fitted width, halved. For a
			// 400-wide window and a 120-wide box that is 140.
			this.pictureBox_CoverImage.Size = new Size(COVER_W, COVER_H);				//表紙画像のサイズセット
			this.pictureBox_CoverImage.Location = new Point(COVER_X, this.pictureBox_CoverImage.Location.Y);	//表紙画像の位置セット
			this.pictureBox_CoverImage.Image = cover;									//表紙画像をセット
		}
		
	}
}
