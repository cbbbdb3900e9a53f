/*
 * A user control that draws cover thumbnails in a grid of square cells, with a shelf image under
 * each row, and tracks one selected cell. Add scales an image into a stored bitmap and draws that
 * cell at once. OnPaint redraws all visible cells and shelves. updateRowsCols recomputes the grid
 * from the control size and the image and padding settings whenever the size or the content
 * changes. The selection moves by mouse click or arrow keys through SetSelectedFrame, which erases
 * the old frame and draws the new one with CreateGraphics before a full repaint.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace prireVan
{
	/// <summary>
	/// ThumbnailList の概要の説明です。
	/// </summary>
	public class ThumbnailList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Resized Bitmap copies made by Add, in display order. A bitmap's position in this list is
		/// its cell index, counted row by row.
		/// </summary>
		private System.Collections.ArrayList images = new ArrayList();
		
		private const int baseSize = 150;	//表示される画像の最大サイズ
		private int imageWidth;				//画像の幅
		private int imageHeight;			//画像の高さ
		private int thumbHeight;			//表示画像の高さ
		private int thumbWidth;				//表示画像の幅
		private int thumbSize;				//表示画像サイズ
		private int paddingWidth;			//表示画像に対するサイズ
		private int paddingHeight;			//表示画像に対するサイズ
		private int barPadding;				//本棚の棚板余白
		private int barImageHeight;			//本棚の棚板高さ
		private int barHeight;				//本棚の棚板高さ
		private int cols;					//列の数
		private int rows;					//行の数
		private int gridWidth;				//列の幅
		private int gridHeight;				//行の高さ
		private int gridCount;				//画像数
		/// <summary>
		/// -1 means nothing is selected.
		/// </summary>
		private int selectedIndex;			//選択された画像
		private string barImage;			//棚板画像
		
		private System.Drawing.Pen framePen;		//ペン色
		/// <summary>
		/// Created anew in the background colour for each frame draw and disposed right after.
		/// </summary>
		private System.Drawing.Pen frameErasePen;	//消しゴム色
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public ThumbnailList()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
			
			// チラつきがおさまる
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			
			//コントロールの背景色をウィンドウ色を設定する
			this.BackColor = SystemColors.Window;
			
			//枠線の色をハイライト枠線の色を設定する
			framePen = new Pen(SystemColors.Highlight, 2);
			
			imageHeight = 64;
			imageWidth = 64;
			barImageHeight = 2;
			barPadding = 2;
			selectedIndex = Common.Limit.NOSELECTED;
			
			// Padding starts at zero, so the first cell side is 64. If the control has no width
			// yet, the call returns early and the grid values stay zero until a resize recomputes
			// them.
			updateRowsCols();	//画像表示領域の更新
		}
		
		/// <summary>
		/// 棚の表示画像を登録するメソッド
		/// </summary>
		public void Add(Image img)
		{
			Bitmap resizeImg;
			//基準サイズより小さい辺はそのままのサイズで表示する
			if ((baseSize > img.Width) || (baseSize > img.Height))
			{
				// When either side is under 150, the image is redrawn at its own size, with any
				// side over 150 cut to 150. For example, 100×400 becomes 100×150.
				int ImgWidth = 0;
				int ImgHeight = 0;
				
				if (baseSize > img.Width)
				{
					ImgWidth = img.Width;
				}
				else
				{
					ImgWidth = baseSize;
				}
				
				if (baseSize > img.Height)
				{
					ImgHeight = img.Height;
				}
				else
				{
					ImgHeight = baseSize;
				}
				resizeImg = new Bitmap(img, ImgWidth, ImgHeight);
			}
			else if(img.Width > img.Height)
			{
				// Larger images are scaled so the longer side is 150 and the shorter side keeps
				// the ratio. 600×300 becomes 150×75, and 300×600 becomes 75×150.
				resizeImg = new Bitmap(img, baseSize, baseSize * img.Height /img.Width);
			}
			else
			{
				resizeImg = new Bitmap(img, baseSize * img.Width / img.Height, baseSize);
			}
			// The caller keeps ownership of img. Only the resized copy is stored, and Clear later
			// disposes it.
			images.Add(resizeImg);
			updateRowsCols();	// 画像表示領域の更新
			// Only the new cell is drawn immediately. Shelves appear on the next full paint.
			using (Graphics g = this.CreateGraphics())
				drawOne(g, images.Count - 1, false);
		}
		
		/// <summary>
		/// 表示する画像を中心で表示するメソッド
		/// </summary>
		private void drawImageCenter(Graphics g, Image image, int x, int y, int w, int h)
		{
			// Each side larger than the cell is shrunk to the cell side on its own, and smaller
			// sides stay as they are.
			float width = 0;
			float height = 0;
			
			// 幅比較
			if (image.Width > w)
			{
				width = (float)w / image.Width;
				width = image.Width * width;
			}
			else
			{
				width = image.Width;
			}
			
			// 高さ比較
			if (image.Height > h)
			{
				height = (float)h / image.Height;
				height = image.Height * height;
			}
			else
			{
				height = image.Height;
			}
			
			// The image is centred horizontally and aligned to the bottom of the cell, so covers
			// of different heights stand on the same line. In a 64-wide cell at x=0, an image 40
			// wide is drawn from x=12.
			g.DrawImage(image, x + (w - width) / 2, y + (h - height), width, height);
		}
		
		/// <summary>
		/// 選択された画像を枠で囲うメソッド
		/// </summary>
		private void drawFrameRectangle(Graphics g, int x, int y, int w, int h, bool draw)
		{
			frameErasePen = new Pen(BackColor, 2);
			Pen pen = draw ? framePen : frameErasePen;
			// The rectangle sits 2 pixels inside the cell so the 2-pixel pen stays within it.
			// Drawing with the background-coloured pen erases an earlier frame.
			g.DrawRectangle(pen, x + 2, y + 2, w - 4, h - 3);
			frameErasePen.Dispose();
		}
		
		/// <summary>
		/// 対象の画像を表示するメソッド
		/// </summary>
		private void drawOne(Graphics g, int index, bool selected)
		{
			if (index >= 0 && Math.Min(images.Count, gridCount) > index)
			{
				// Cells are numbered row by row, so with 4 columns index 6 is row 1, column 2.
				// Indices beyond the cells that fit in the visible rows are not drawn.
				int col = index % cols;
				int row = index / cols;
				drawImageCenter(g, (Image)images[index],
				                col * gridWidth + (gridWidth - imageWidth) / 2,
				                row * gridHeight + (thumbSize - imageHeight), imageWidth, imageHeight);
				if (selected)
				{
					drawFrame(g, index, true);
				}
			}
		}
		
		/// <summary>
		/// 選択された画像を枠で囲うメソッドを呼び出すメソッド
		/// </summary>
		private void drawFrame(Graphics g, int index, bool draw)
		{
			int col = index % cols;
			int row = index / cols;
			// The frame covers the image area of the cell, thumbSize high, and leaves out the
			// shelf strip below it.
			drawFrameRectangle(g, col * gridWidth, row * gridHeight, gridWidth, thumbSize, draw);
		}
		
		/// <summary>
		/// 本棚を表示するメソッド
		/// </summary>
		private void drawImageBar(Graphics g, Image image, int x, int y, int width, int height)
		{
			g.DrawImageUnscaledAndClipped(image, new Rectangle(x, y, width, height));
		}
		
		/// <summary>
		/// 列の更新メソッド
		/// </summary>
		private void updateRowsCols()
		{
			// The cell side is the larger of padded width and padded height. The column count is
			// how many cells fit across, with at least one, and each row adds the shelf height.
			// For a 300×200 control with 64-pixel images, no padding and a 2-pixel bar, that gives
			// 4 columns, 3 rows of 66 and 12 cells.
			if (this.ClientSize.Width <= 0) return;
			
			barHeight = barImageHeight;
			thumbWidth = imageWidth + paddingWidth * 2;
			thumbHeight = imageHeight + paddingHeight * 2;
			thumbSize = Math.Max(thumbWidth, thumbHeight);
			cols = this.Size.Width / thumbSize;
			if (cols == 0)
				cols = 1;
			gridWidth = thumbSize;
			gridHeight = gridWidth + barHeight;
			rows = this.Size.Height / gridHeight;
			gridCount = cols * rows;
			
			
			// 横枠リミット越え
			if (imageWidth > gridWidth - paddingWidth * 2)
			{
				thumbWidth = gridWidth - paddingWidth * 2;
			}
			
			// 縦枠リミット越え
			if (imageHeight > thumbHeight - paddingHeight * 2)
			{
				imageHeight = thumbHeight - paddingHeight * 2;
			}
		}
		
		// 選択された画像
		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				selectedIndex = value;
			}
		}
		
		// 表示画像サイズ
		public int ThumbSize
		{
			get
			{
				return thumbSize;
			}
			set
			{
				// A value set here is replaced the next time updateRowsCols runs, since the cell
				// size is always recomputed there.
				thumbSize = value;
			}
		}
		
		// 画像高さ
		public int ImageHieght
		{
			get
			{
				return imageHeight;
			}
			set
			{
				imageHeight = value;
			}
		}
		
		// 画像幅
		public int ImageWidth
		{
			get
			{
				return imageWidth;
			}
			set
			{
				imageWidth = value;
			}
		}
		
		// 画像格納数
		public int GridCount
		{
			get
			{
				return gridCount;
			}
			set
			{
				gridCount = value;
			}
		}
		
		// 画像余白幅
		public int PaddingWidth
		{
			get
			{
				return paddingWidth;
			}
			set
			{
				// Setting padding or image size does not rebuild the grid. New values take effect
				// on the next Add, Clear or resize, which call updateRowsCols.
				paddingWidth = value;
			}
		}
		
		// 画像余白高さ
		public int PaddingHeight
		{
			get
			{
				return paddingHeight;
			}
			set
			{
				paddingHeight = value;
			}
		}
		
		// 棚板余白
		public int BarPadding
		{
			get
			{
				return barPadding;
			}
			set
			{
				barPadding = value;
			}
		}
		
		// 棚板高さ
		public int BarHeight
		{
			get
			{
				return barImageHeight;
			}
			set
			{
				// Sets the shelf gap used in the row height. updateRowsCols copies it into
				// barHeight.
				barImageHeight = value;
			}
		}
		
		// 棚画像
		public string BarImage
		{
			get
			{
				return barImage;
			}
			set
			{
				barImage = value;
			}
		}
		
		/// <summary>
		/// 列数の取得
		/// </summary>
		public int ColsCount
		{
			get
			{
				return cols;
			}
			set
			{
				// Like GridCount and RowsCount, this is overwritten by the next updateRowsCols.
				cols = value;
			}
		}
		
		/// <summary>
		/// 行数の取得
		/// </summary>
		public int RowsCount
		{
			get
			{
				return rows;
			}
			set
			{
				rows = value;
			}
		}
		
		/// <summary>
		/// 配列の初期化
		/// </summary>
		public void Clear()
		{
			// Disposes the bitmaps made by Add, resets the selection and recomputes the grid
			// before a full repaint.
			foreach (Image image in images)
			{
				image.Dispose();
			}
			images.Clear();
			selectedIndex = Common.Limit.NOSELECTED;
			updateRowsCols();
			
			this.Invalidate(); //再描画
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// count tracks how many shelves have been drawn under image rows, so the second loop
			// adds bare shelves only for the remaining empty rows.
			int count = 0;
			
			// 画像の表示
			for (int i = 0; i < Math.Min(gridCount, images.Count); i++)
			{
				drawOne(e.Graphics, i, i == selectedIndex);
				if (i % cols == 0)
				{
					// The shelf sits just below the image area of row count. With 66-pixel rows
					// and 64-pixel cells, row 1's shelf is at y=130.
					int y = gridHeight * count + thumbSize; 	// 棚の表示位置取得
					
					// 棚の表示
					Image barImage = Properties.Resources.img_lib_shlf;
					// The shelf spans all columns, less barPadding on each side, and is clipped
					// rather than scaled to that width.
					drawImageBar(e.Graphics, barImage, barPadding, y, thumbSize * cols - barPadding * 2, barImage.Height);
					barImage.Dispose();
					count++;
				}
			}
			
			// 棚の表示（画像が無い箇所に棚を表示）
			if (images.Count < gridCount)
			{
				for (int i = count; i < rows; i++)
				{
					int y = gridHeight * i + thumbSize; 	// 棚の表示位置取得
					
					// 棚の表示
					Image barImage = Properties.Resources.img_lib_shlf;
					drawImageBar(e.Graphics, barImage, barPadding, y, thumbSize * cols - barPadding * 2, barImage.Height);
					barImage.Dispose();
				}
			}
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Recomputing on resize changes the column count, so the images reflow into new rows.
			updateRowsCols();
			Invalidate();
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A click is mapped to a cell the same way drawOne lays cells out. For a click beyond
			// the last image or the last shown cell, or in the strip right of the last column, the
			// method returns before the base handler runs, so MouseDown is not raised.
			int col = e.X / gridWidth;
			int row = e.Y / gridHeight;
			int index = row * cols + col;
			if (col >= cols || index > Math.Min(images.Count, gridCount) - 1)
				return;
			SetSelectedFrame(index);
			
			base.OnMouseDown(e);
			
			this.Invalidate(); //再描画
		}
		
		/// <summary>
		/// Arrow keys are claimed as input keys so the control receives them, and the selection is
		/// moved here directly. Up and Down step by cols cells, and Left and Right step by one,
		/// wrapping across row ends. A target before the first image or after the last image or
		/// shown cell leaves the selection unchanged.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			int index = 0;
			switch (keyData)
			{
				case Keys.Down:
					index = selectedIndex + cols;
					break;
				case Keys.Up:
					index = selectedIndex - cols;
					break;
				case Keys.Left:
					index = selectedIndex - 1;
					break;
				case Keys.Right:
					index = selectedIndex + 1;
					break;
				default:
					return base.IsInputKey(keyData);
			}
			if (index > Math.Min(images.Count, gridCount) - 1 || index < 0)
				return true;
			SetSelectedFrame(index);
			
			this.Invalidate(); //再描画
			
			return true;
		}
		
		/// <summary>
		/// 新規に枠を表示するメソッド
		/// </summary>
		protected void SetSelectedFrame(int newSelectedIndex)
		{
			// Does nothing when the index is unchanged. Otherwise the old frame is erased and
			// selectedIndex is updated before the new cell is drawn with its frame.
			if (newSelectedIndex != selectedIndex)
			{
				using (Graphics g = this.CreateGraphics())
				{
					if (selectedIndex != Common.Limit.NOSELECTED)
						DeleteSelectedFrame();
					selectedIndex = newSelectedIndex;
					drawOne(g, selectedIndex, true);
				}
			}
		}
		
		/// <summary>
		/// 枠の削除メソッド
		/// </summary>
		protected void DeleteSelectedFrame()
		{
			// Erases the frame by drawing it in the background colour and redraws the image over
			// it. selectedIndex is left as it is.
			using (Graphics g = this.CreateGraphics())
			{
				drawFrame(g, selectedIndex, false);
				drawOne(g, selectedIndex, false);
			}
			
			this.Invalidate(); //再描画
		}
		
		/// <summary>
		/// 削除した対象を再表示するメソッド
		/// </summary>
		protected void DeleteSelectedFrame(int newSelected)
		{
			using (Graphics g = this.CreateGraphics())
			{
				// The frame is erased and the selection replaced by newSelected only when
				// something is selected. With no selection, newSelected is ignored.
				if (selectedIndex != Common.Limit.NOSELECTED)
				{
					drawFrame(g, selectedIndex, false);
					drawOne(g, selectedIndex, false);
					selectedIndex = newSelected;
				}
			}
			
			this.Invalidate(); //再描画
		}
		
		/// <summary>
		/// Public entry point for the form to move the selection, since SetSelectedFrame is
		/// protected.
		/// </summary>
		public void ThumbnailList_SetSelectedFrame(int newSelectedIndex)
		{
			SetSelectedFrame(newSelectedIndex);
		}
		
		public void ThumbnailList_DeleteSelectedFrame(int newSelected)
		{
			DeleteSelectedFrame(newSelected);
		}
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The stored bitmaps and the frame pen go with the control.
				foreach (Image image in images)
				{
					image.Dispose();
				}
				framePen.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
