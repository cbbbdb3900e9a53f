/*
 * Runs the bookshelf window. It loads registered books from the XML store through XMLConnector
 * into BookList, sorts them in memory and shows one page of covers at a time in the thumbnail
 * grid. Books arrive as a command-line argument at load, by drag and drop, from the sample folder
 * on first run, or as a path sent by another process through WM_COPYDATA; each new file is parsed
 * by BookData.GetEPUBData, written to the store, and the list is reloaded. The usual refresh order
 * is GetBookDataList, then DataSort, then Redraw, and pageNo together with the grid's
 * SelectedIndex names one book by its absolute index in BookList. Window sizing is snapped to
 * whole grid cells, and the selected book, sort order and grid size are kept in application
 * settings between runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Web;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Net.NetworkInformation;

namespace prireVan
{
    /// <summary>
    /// 本棚フォーム
    /// </summary>
    public class Bookshelf : System.Windows.Forms.Form
    {
        #region WM_COPYDATA用データ構造体

        /// <summary>
        /// WM_COPYDATA用データ構造体
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// Mirrors the native structure read by Marshal.PtrToStructure in WndProc, so the
            /// fields must keep this order; only cbData, the byte count, and lpData, the pointer to
            /// those bytes, are used, and dwData is never read.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        #endregion

        #region メッセージ定義

        // メッセージを番号で定義
        const int WM_COPYDATA = 0x004A;

        #endregion

        #region コントロール

        /// <summary>
        /// Container created in InitializeComponent that owns the context menu and image list, so
        /// disposing it releases them together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imageList_Thumbnail;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ListView;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.Panel panel_PageBar;
        /// <summary>
        /// The grid of covers; its GridCount, SelectedIndex (slot on the current page, -1 for
        /// none), ThumbSize and bar sizes drive all paging, selection and window-size arithmetic in
        /// this form.
        /// </summary>
        private ThumbnailList ThumbnailList_Bookshelf;
        private System.Windows.Forms.Panel panel_ToolBar;
        private System.Windows.Forms.TextBox textBox_Search;
        private System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BookInfoToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox_SearchText;
        private System.Windows.Forms.ToolStripMenuItem CoverFontSettingToolStripMenuItem;
        private System.Windows.Forms.Panel panel_SearchTextBox;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem_Separator;
        /// <summary>
        /// The two sort buttons also show state: DataSort leaves the active one on its highlighted
        /// image, and the MouseLeave and Leave handlers keep it that way by checking
        /// TitleButtonClick and AuthorButtonClick.
        /// </summary>
        private CustomButton customButton_Title;
        private CustomButton customButton_Author;
        /// <summary>
        /// Paging buttons; DisplayPageButton hides Previous on the first page and NextPage on the
        /// page that holds the last book.
        /// </summary>
        private CustomButton customButton_Previous;
        private CustomButton customButton_NextPage;

        #endregion

        #region プライベート変数

        /// <summary>
        /// 利用する変数コントロール
        /// </summary>
        private PagingControl paging = new PagingControl();

        /// <summary>
        /// 現在のページ
        /// </summary>
        private int pageNo = 1;

        /// <summary>
        /// 前回の選択したThumbnailList
        /// </summary>
        private int oldGridCount = 0;
        /// <summary>
        /// ソート順
        /// </summary>
        private int sortKind = Common.SortKind.TITLE;

        /// <summary>
        /// ウインドウサイズ
        /// </summary>
        private int currentWindowSizeWidth = 0;

        /// <summary>
        /// ウインドウサイズ
        /// </summary>
        private int currentWindowSizeHeight = 0;

        /// <summary>
        /// 本棚データ
        /// </summary>
        private List<BookData> BookList = new List<BookData>();

        /// <summary>
        /// Title並び替えボタンクリック
        /// </summary>
        private int TitleButtonClick = Common.ButtonStatus.NoPress;

        /// <summary>
        /// Author並び替えボタンクリック
        /// </summary>
        private int AuthorButtonClick = Common.ButtonStatus.NoPress;

        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when nothing was added to the container; only with disposing
            // true does the container release what it owns before base.Dispose frees the form
            // itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bookshelf));
            this.contextMenuStrip_ListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BookInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.CoverFontSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_Thumbnail = new System.Windows.Forms.ImageList(this.components);
            this.panel_PageBar = new System.Windows.Forms.Panel();
            this.panel_ToolBar = new System.Windows.Forms.Panel();
            this.panel_SearchTextBox = new System.Windows.Forms.Panel();
            this.textBox_Search = new System.Windows.Forms.TextBox();
            this.pictureBox_SearchText = new System.Windows.Forms.PictureBox();
            this.customButton_Author = new CustomButton();
            this.customButton_Title = new CustomButton();
            this.customButton_NextPage = new CustomButton();
            this.customButton_Previous = new CustomButton();
            this.ThumbnailList_Bookshelf = new ThumbnailList();
            this.contextMenuStrip_ListView.SuspendLayout();
            this.panel_PageBar.SuspendLayout();
            this.panel_ToolBar.SuspendLayout();
            this.panel_SearchTextBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchText)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip_ListView
            // 
            this.contextMenuStrip_ListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.BookInfoToolStripMenuItem,
            this.toolStripMenuItem_Separator,
            this.CoverFontSettingToolStripMenuItem});
            this.contextMenuStrip_ListView.Name = "contextMenuStrip_ListView";
            this.contextMenuStrip_ListView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.contextMenuStrip_ListView, "contextMenuStrip_ListView");
            this.contextMenuStrip_ListView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_ListView_Opening);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            resources.ApplyResources(this.OpenToolStripMenuItem, "OpenToolStripMenuItem");
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            resources.ApplyResources(this.DeleteToolStripMenuItem, "DeleteToolStripMenuItem");
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // BookInfoToolStripMenuItem
            // 
            this.BookInfoToolStripMenuItem.Name = "BookInfoToolStripMenuItem";
            resources.ApplyResources(this.BookInfoToolStripMenuItem, "BookInfoToolStripMenuItem");
            this.BookInfoToolStripMenuItem.Click += new System.EventHandler(this.BookInfoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_Separator
            // 
            this.toolStripMenuItem_Separator.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripMenuItem_Separator.ForeColor = System.Drawing.SystemColors.Control;
            this.toolStripMenuItem_Separator.Name = "toolStripMenuItem_Separator";
            resources.ApplyResources(this.toolStripMenuItem_Separator, "toolStripMenuItem_Separator");
            // 
            // CoverFontSettingToolStripMenuItem
            // 
            this.CoverFontSettingToolStripMenuItem.Name = "CoverFontSettingToolStripMenuItem";
            resources.ApplyResources(this.CoverFontSettingToolStripMenuItem, "CoverFontSettingToolStripMenuItem");
            this.CoverFontSettingToolStripMenuItem.Click += new System.EventHandler(this.coverFontSettingToolStripMenuItem_Click);
            // 
            // imageList_Thumbnail
            // 
            this.imageList_Thumbnail.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList_Thumbnail, "imageList_Thumbnail");
            this.imageList_Thumbnail.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel_PageBar
            // 
            this.panel_PageBar.AllowDrop = true;
            this.panel_PageBar.BackColor = System.Drawing.Color.Transparent;
            this.panel_PageBar.Controls.Add(this.customButton_NextPage);
            this.panel_PageBar.Controls.Add(this.customButton_Previous);
            resources.ApplyResources(this.panel_PageBar, "panel_PageBar");
            this.panel_PageBar.Name = "panel_PageBar";
            this.panel_PageBar.DragDrop += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragDrop);
            this.panel_PageBar.DragEnter += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragEnter);
            // 
            // panel_ToolBar
            // 
            this.panel_ToolBar.AllowDrop = true;
            this.panel_ToolBar.BackColor = System.Drawing.Color.Transparent;
            this.panel_ToolBar.Controls.Add(this.panel_SearchTextBox);
            this.panel_ToolBar.Controls.Add(this.customButton_Author);
            this.panel_ToolBar.Controls.Add(this.customButton_Title);
            resources.ApplyResources(this.panel_ToolBar, "panel_ToolBar");
            this.panel_ToolBar.Name = "panel_ToolBar";
            this.panel_ToolBar.DragDrop += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragDrop);
            this.panel_ToolBar.DragEnter += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragEnter);
            // 
            // panel_SearchTextBox
            // 
            this.panel_SearchTextBox.BackColor = System.Drawing.Color.Transparent;
            this.panel_SearchTextBox.Controls.Add(this.textBox_Search);
            this.panel_SearchTextBox.Controls.Add(this.pictureBox_SearchText);
            resources.ApplyResources(this.panel_SearchTextBox, "panel_SearchTextBox");
            this.panel_SearchTextBox.Name = "panel_SearchTextBox";
            // 
            // textBox_Search
            // 
            this.textBox_Search.BackColor = System.Drawing.Color.White;
            this.textBox_Search.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox_Search, "textBox_Search");
            this.textBox_Search.Name = "textBox_Search";
            this.textBox_Search.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_Search_KeyUp);
            // 
            // pictureBox_SearchText
            // 
            this.pictureBox_SearchText.BackgroundImage = global::prireVan.Properties.Resources.img_search;
            resources.ApplyResources(this.pictureBox_SearchText, "pictureBox_SearchText");
            this.pictureBox_SearchText.Name = "pictureBox_SearchText";
            this.pictureBox_SearchText.TabStop = false;
            // 
            // customButton_Author
            // 
            this.customButton_Author.BackgroundImage = global::prireVan.Properties.Resources.btn_auth;
            this.customButton_Author.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.customButton_Author, "customButton_Author");
            this.customButton_Author.Name = "customButton_Author";
            this.customButton_Author.UseVisualStyleBackColor = true;
            this.customButton_Author.MouseLeave += new System.EventHandler(this.button_SortAuthor_MouseLeave);
            this.customButton_Author.Click += new System.EventHandler(this.button_SortAuthor_Click);
            this.customButton_Author.Leave += new System.EventHandler(this.button_SortAuthor_Leave);
            this.customButton_Author.Enter += new System.EventHandler(this.button_SortAuthor_Enter);
            this.customButton_Author.MouseEnter += new System.EventHandler(this.button_SortAuthor_MouseEnter);
            // 
            // customButton_Title
            // 
            this.customButton_Title.BackgroundImage = global::prireVan.Properties.Resources.btn_title;
            this.customButton_Title.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.customButton_Title, "customButton_Title");
            this.customButton_Title.Name = "customButton_Title";
            this.customButton_Title.UseVisualStyleBackColor = true;
            this.customButton_Title.MouseLeave += new System.EventHandler(this.button_SortTitle_MouseLeave);
            this.customButton_Title.Click += new System.EventHandler(this.button_SortTitle_Click);
            this.customButton_Title.Leave += new System.EventHandler(this.button_SortTitle_Leave);
            this.customButton_Title.Enter += new System.EventHandler(this.button_SortTitle_Enter);
            this.customButton_Title.MouseEnter += new System.EventHandler(this.button_SortTitle_MouseEnter);
            // 
            // customButton_NextPage
            // 
            resources.ApplyResources(this.customButton_NextPage, "customButton_NextPage");
            this.customButton_NextPage.BackgroundImage = global::prireVan.Properties.Resources.btn_lib_r;
            this.customButton_NextPage.FlatAppearance.BorderSize = 0;
            this.customButton_NextPage.Name = "customButton_NextPage";
            this.customButton_NextPage.UseVisualStyleBackColor = true;
            this.customButton_NextPage.MouseLeave += new System.EventHandler(this.button_NextPage_MouseLeave);
            this.customButton_NextPage.Click += new System.EventHandler(this.button_NextPage_Click);
            this.customButton_NextPage.Leave += new System.EventHandler(this.button_NextPage_Leave);
            this.customButton_NextPage.Enter += new System.EventHandler(this.button_NextPage_Enter);
            this.customButton_NextPage.MouseEnter += new System.EventHandler(this.button_NextPage_MouseEnter);
            // 
            // customButton_Previous
            // 
            resources.ApplyResources(this.customButton_Previous, "customButton_Previous");
            this.customButton_Previous.BackgroundImage = global::prireVan.Properties.Resources.btn_lib_l;
            this.customButton_Previous.FlatAppearance.BorderSize = 0;
            this.customButton_Previous.Name = "customButton_Previous";
            this.customButton_Previous.UseVisualStyleBackColor = true;
            this.customButton_Previous.MouseLeave += new System.EventHandler(this.button_Previous_MouseLeave);
            this.customButton_Previous.Click += new System.EventHandler(this.button_BeforePage_Click);
            this.customButton_Previous.Leave += new System.EventHandler(this.button_Previous_Leave);
            this.customButton_Previous.Enter += new System.EventHandler(this.button_Previous_Enter);
            this.customButton_Previous.MouseEnter += new System.EventHandler(this.button_Previous_MouseEnter);
            // 
            // ThumbnailList_Bookshelf
            // 
            this.ThumbnailList_Bookshelf.AllowDrop = true;
            resources.ApplyResources(this.ThumbnailList_Bookshelf, "ThumbnailList_Bookshelf");
            this.ThumbnailList_Bookshelf.BackColor = System.Drawing.Color.Transparent;
            this.ThumbnailList_Bookshelf.BarHeight = 17;
            this.ThumbnailList_Bookshelf.BarImage = "bar1.png";
            this.ThumbnailList_Bookshelf.BarPadding = 5;
            this.ThumbnailList_Bookshelf.ColsCount = 4;
            this.ThumbnailList_Bookshelf.ContextMenuStrip = this.contextMenuStrip_ListView;
            this.ThumbnailList_Bookshelf.ForeColor = System.Drawing.Color.Transparent;
            this.ThumbnailList_Bookshelf.GridCount = 8;
            this.ThumbnailList_Bookshelf.ImageHieght = 132;
            this.ThumbnailList_Bookshelf.ImageWidth = 100;
            this.ThumbnailList_Bookshelf.Name = "ThumbnailList_Bookshelf";
            this.ThumbnailList_Bookshelf.PaddingHeight = 5;
            this.ThumbnailList_Bookshelf.PaddingWidth = 30;
            this.ThumbnailList_Bookshelf.RowsCount = 2;
            this.ThumbnailList_Bookshelf.SelectedIndex = -1;
            this.ThumbnailList_Bookshelf.ThumbSize = 160;
            this.ThumbnailList_Bookshelf.DoubleClick += new System.EventHandler(this.ThumbnailList_Bookshelf_DoubleClick);
            this.ThumbnailList_Bookshelf.Leave += new System.EventHandler(this.ThumbnailList_Bookshelf_Leave);
            this.ThumbnailList_Bookshelf.DragDrop += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragDrop);
            this.ThumbnailList_Bookshelf.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ThumbnailList_Bookshelf_KeyUp);
            this.ThumbnailList_Bookshelf.Enter += new System.EventHandler(this.ThumbnailList_Bookshelf_Enter);
            this.ThumbnailList_Bookshelf.DragEnter += new System.Windows.Forms.DragEventHandler(this.ThumbnailList_Bookshelf_DragEnter);
            // 
            // Bookshelf
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::prireVan.Properties.Resources.img_lib_bg;
            this.Controls.Add(this.panel_ToolBar);
            this.Controls.Add(this.panel_PageBar);
            this.Controls.Add(this.ThumbnailList_Bookshelf);
            this.Name = "Bookshelf";
            this.TransparencyKey = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Deactivate += new System.EventHandler(this.Bookshelf_Deactivate);
            this.Load += new System.EventHandler(this.Bookshelf_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Bookshelf_FormClosing);
            this.Resize += new System.EventHandler(this.Bookshelf_Resize);
            this.contextMenuStrip_ListView.ResumeLayout(false);
            this.panel_PageBar.ResumeLayout(false);
            this.panel_ToolBar.ResumeLayout(false);
            this.panel_SearchTextBox.ResumeLayout(false);
            this.panel_SearchTextBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SearchText)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Bookshelfクラスのコンストラクタ
        /// </summary>
        public Bookshelf()
        {
            // Windows フォーム デザイナ サポートに必須です。
            InitializeComponent();

            #region ボタンの枠線の設定

            //ボタンの枠を消す。（色をつける）
            this.customButton_NextPage.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠、マウスクリック時の背景が灰色になる対策（これがないと空くリックされた時にグレーがかかる）
            this.customButton_NextPage.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠を消す。（色をつける）
            this.customButton_Previous.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠、マウスクリック時の背景が灰色になる対策（これがないと空くリックされた時にグレーがかかる）
            this.customButton_Previous.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠を消す。（色をつける）
            this.customButton_Title.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠、マウスクリック時の背景が灰色になる対策（これがないと空くリックされた時にグレーがかかる）
            this.customButton_Title.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠を消す。（色をつける）
            this.customButton_Author.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 255, 255, 255);
            //ボタンの枠、マウスクリック時の背景が灰色になる対策（これがないと空くリックされた時にグレーがかかる）
            this.customButton_Author.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 255, 255, 255);
            #endregion

            #region 作業フォルダ

            // 作業フォルダを設定
            string workDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Properties.Settings.Default.WorkDirectory);

            // 作業フォルダが存在するか確認
            if (System.IO.Directory.Exists(workDirectory))
            {
                // カレントディレクトリを作業フォルダに移動
                System.IO.Directory.SetCurrentDirectory(workDirectory);
            }
            // 作業フォルダがない時
            else
            {
                // 作業フォルダを生成
                System.IO.Directory.CreateDirectory(workDirectory);

                // カレントディレクトリを作業フォルダに移動
                System.IO.Directory.SetCurrentDirectory(workDirectory);
            }
            #endregion

            //　アップデートのチェック
            this.ExcuteUpdate();

        }

        #region イベント

        /// <summary>
        /// フォームのロード処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Bookshelf_Load(object sender, EventArgs e)
        {
            /*フォームシーズを指定したサムネイルのグリッドサイズ１つ分の大きさにする*/
            this.MinimumSize = this.GetMinWindowSize();
            // Starts at the minimum size; SetWindowSetting later in this method replaces it with
            // the size for the saved column and row counts.
            this.Size= this.GetMinWindowSize();

            /*ThumbnailListのサイズ設定*/
            this.SetThumbnailListSize();

            // XMLファイルがない時
            // サンプルデータを呼ぶ
            if (!File.Exists(Properties.Settings.Default.XMLPATH))
            {
                // First run without a data file: CreateSampleData creates the file and registers
                // any files found in the sample folder beside the executable.
                this.CreateSampleData();
            }

            // getbook carries the thumbnail base size and message flag into GetEPUBData, and
            // getdata receives the parsed result; a blank ID means the file was not usable and
            // nothing is stored.
            BookData getbook = new BookData();
            WritingBookData getdata = new WritingBookData();

            // GetCommandLineArgs puts the executable at index 0, so a book path passed on the
            // command line is args[1].
            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > Common.StartFile.SELECTEDFILEINDEX)
            {
                if (!(string.IsNullOrEmpty(args[Common.StartFile.SELECTEDFILEINDEX])))
                {
                    // IsNoExistsFile returns false for a path already in the store, so a
                    // registered book is simply opened; with flag 0 no duplicate message is shown.
                    if (!this.IsNoExistsFile(args[Common.StartFile.SELECTEDFILEINDEX], Common.ErrorMessageFlag.NOMESSAGE))
                    {
                        // The grid's SelectedIndex is still -1 from the designer at this point, so
                        // StartViewer only launches the viewer and skips saving a selection.
                        this.StartViewer(args[Common.StartFile.SELECTEDFILEINDEX]);
                    }
                    else
                    {
                        // DataSet
                        getbook.thumbBaseHeight = this.ThumbnailList_Bookshelf.ImageHieght;
                        getbook.thumbBaseWidth = this.ThumbnailList_Bookshelf.ImageWidth;
                        // Drag and drop is the only caller here that passes 1; the load, sample
                        // and WM_COPYDATA paths all use 0.
                        getbook.messageFlag = Common.ErrorMessageFlag.NOMESSAGE;

                        // EPUBファイルを解析
                        getdata = getbook.GetEPUBData(args[Common.StartFile.SELECTEDFILEINDEX]);

                        // 書籍情報を保存
                        if (!String.IsNullOrEmpty(getdata.ID))
                        {
                            // The book is stored before the viewer starts, so the reload below and
                            // GetIndexToFileName can find it and select it.
                            this.CreateBookData(getdata);
                            this.StartViewer(args[Common.StartFile.SELECTEDFILEINDEX]);
                        }
                    }
                }
            }


            // The reload comes after any registration above so that a newly stored book is already
            // in BookList.
            this.GetBookDataList();

            // ウインドウをスイッチ
            this.SetWindowSetting();

            // Sorting follows SetWindowSetting, which restores sortKind from settings; the indexes
            // computed next refer to this sorted order.
            this.DataSort();

            int index = -1;
            if (args.Length > Common.StartFile.SELECTEDFILEINDEX)
            {
                // A passed file selects itself and becomes the saved selection; without arguments
                // the ID saved in the last run is looked up instead.
                index = this.GetIndexToFileName(args[Common.StartFile.SELECTEDFILEINDEX]);
                if (index > -1)
                {
                    Properties.Settings.Default.SelectedItem = this.BookList[index].ID;
                    Properties.Settings.Default.Save();
                }
            }
            else
            {
                // GetIndexToID returns -1 when the saved ID is blank or no longer in the current
                // list.
                index = this.GetIndexToID(Properties.Settings.Default.SelectedItem);
            }
            // Integer division picks the page holding the index: with GridCount 8, index 11 gives
            // page 2, and index -1 gives -1 / 8 = 0 in C#, so page 1.
            pageNo = index / this.ThumbnailList_Bookshelf.GridCount + 1;

            // Redraw fills the grid for pageNo and may clamp it to the last page before the slot
            // is selected below.
            this.Redraw();


            // The remainder is the slot on the page: index 11 gives slot 3, while -1 % 8 stays -1
            // and leaves nothing selected.
            ThumbnailList_Bookshelf.SelectedIndex = index % this.ThumbnailList_Bookshelf.GridCount;
            ThumbnailList_Bookshelf.ThumbnailList_SetSelectedFrame(ThumbnailList_Bookshelf.SelectedIndex);
        }
 
        /// <summary>
        /// ファイル作成のクリックイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // リストが選択されていなければ未処理
            if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                return;
            }

            XMLConnector df = new XMLConnector();

            // 選択したリストからファイルパスを取得
            int selectindex = this.ThumbnailList_Bookshelf.SelectedIndex + (this.ThumbnailList_Bookshelf.GridCount * (pageNo - 1));

            // The absolute index is the slot plus GridCount times the pages before it, so slot 2
            // on page 3 of a grid of 8 is BookList[18]; the store is then queried by the book's
            // ID, not by this position.
            string id = this.BookList[selectindex].ID;

            // GetStartPath looks up the file path registered for that ID.
            string startPath = df.GetStartPath(id);

            // ファイルパスが取得できなければ未処理
            if (String.IsNullOrEmpty(startPath))
            {
                // A blank path ends the command quietly here, whereas the double-click handler
                // passes it straight to StartViewer.
                return;
            }

            this.StartViewer(startPath);
        }

        /// <summary>
        ///  削除クリックにイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // DeleteBookData returns true only after the user confirmed and the entry was removed,
            // so the reload, sort and redraw run only then; Redraw also pulls pageNo back if the
            // last page became empty.
            if (this.DeleteBookData())
            {
                this.GetBookDataList();
                // ソート
                this.DataSort();
                // 描画
                this.Redraw();
            }
        }

        /// <summary>
        /// 詳細の表示クリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void BookInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // リストが選択されていなければ未処理
            if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                return;
            }

            // 書籍情報を詳細表示
            this.SetBookDataInfo();
        }

        /// <summary>
        /// BookTextの設定のダイアログを開く
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void coverFontSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ブックテキストの設定
            CoverTextSetting setting = new CoverTextSetting();
            setting.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // Covers are rebuilt only after OK, because placeholder covers read the font and
            // layout settings each time CreateNoneCoverImage runs.
            if(setting.ShowDialog() == DialogResult.OK)
            {
                // ソート
                this.DataSort();
                // 描画
                this.Redraw();
            }
 
            // ダイヤログの開放
            setting.Dispose();
        }

        /// <summary>
        /// 前ページのボタンが押された際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_BeforePage_Click(object sender, EventArgs e)
        {
            //前のページに移動
            pageNo = pageNo - 1;

            // ソート
            this.DataSort();
            // 描画
            this.Redraw();
            
            // サムネイルリストにフォーカスを当てる
            this.ThumbnailList_Bookshelf.Focus();
        }

        /// <summary>
        /// 次のページボタンが押された際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_NextPage_Click(object sender, EventArgs e)
        {
            //次のページに移動
            pageNo = pageNo + 1;

            // ソート
            this.DataSort();
            // 描画
            this.Redraw();

            // サムネイルリストにフォーカスを当てる
            this.ThumbnailList_Bookshelf.Focus();
        }

        /// <summary>
        /// 作者順に並び替える
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortAuthor_Click(object sender, EventArgs e)
        {
            // Author order is sortKind 1; clicking again while it is already 1 leaves it there and
            // just sorts and redraws once more.
            if (this.sortKind == Common.SortKind.TITLE)
            {
                this.sortKind = Common.SortKind.AUTHER;              
            }

            // ソート
            this.DataSort();
            // 再描画
            this.Redraw();
        
        }

        /// <summary>
        /// タイトル順に並び替える
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortTitle_Click(object sender, EventArgs e)
        {
            // Title order is sortKind 0; this only changes the in-memory order of BookList, the
            // store is not read again.
            if (this.sortKind == Common.SortKind.AUTHER)
            {
                this.sortKind = Common.SortKind.TITLE;
            }

            // ソート
            this.DataSort();
            // 再描画
            this.Redraw();

        }

        /// <summary>
        /// マウスオンボタンのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortTitle_MouseEnter(object sender, EventArgs e)
        {
            // The highlighted image is also what DataSort uses to mark the active sort.
            this.customButton_Title.BackgroundImage = Properties.Resources.btn_title_h;
        }

        /// <summary>
        /// マウスが離れた際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortTitle_MouseLeave(object sender, EventArgs e)
        {
            // TitleButtonClick is 1 while title order is active, which keeps the highlighted image
            // when the mouse moves away.
            if (TitleButtonClick == Common.ButtonStatus.NoPress)
            {
                this.customButton_Title.BackgroundImage = Properties.Resources.btn_title;
            }
        }

        /// <summary>
        /// マウスオンボタンのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortAuthor_MouseEnter(object sender, EventArgs e)
        {
            this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth_h;
        }

        /// <summary>
        /// マウスが離れた際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortAuthor_MouseLeave(object sender, EventArgs e)
        {
            
            if (AuthorButtonClick == Common.ButtonStatus.NoPress)
            {
                this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth;
            }
        }
        /// <summary>
        /// マウスオンボタンのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_NextPage_MouseEnter(object sender, EventArgs e)
        {
            // The page buttons have no active state, so their hover and focus images simply switch
            // back and forth.
            this.customButton_NextPage.BackgroundImage = Properties.Resources.btn_lib_r_h;
        }

        /// <summary>
        /// マウスが離れた際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_NextPage_MouseLeave(object sender, EventArgs e)
        {
            this.customButton_NextPage.BackgroundImage = Properties.Resources.btn_lib_r;
        }

        /// <summary>
        /// マウスオンボタンのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_Previous_MouseEnter(object sender, EventArgs e)
        {
            this.customButton_Previous.BackgroundImage = Properties.Resources.btn_lib_l_h;
        }

        /// <summary>
        /// マウスが離れた際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_Previous_MouseLeave(object sender, EventArgs e)
        {
            this.customButton_Previous.BackgroundImage = Properties.Resources.btn_lib_l;
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortTitle_Enter(object sender, EventArgs e)
        {
            // Keyboard focus shows the same highlighted image as hover.
            this.customButton_Title.BackgroundImage = Properties.Resources.btn_title_h;
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortTitle_Leave(object sender, EventArgs e)
        {              
            // Losing focus restores the plain image only when title order is not the active sort.
            if (TitleButtonClick == Common.ButtonStatus.NoPress)
            {
                this.customButton_Title.BackgroundImage = Properties.Resources.btn_title;
            }
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortAuthor_Enter(object sender, EventArgs e)
        {
            this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth_h;
           
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_SortAuthor_Leave(object sender, EventArgs e)
        {
            // Same rule for the author button: its plain image returns only when author order is
            // not active.
            if (AuthorButtonClick == Common.ButtonStatus.NoPress)
            {
                this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth;
            }
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_Previous_Enter(object sender, EventArgs e)
        {
            this.customButton_Previous.BackgroundImage = Properties.Resources.btn_lib_l_h;

        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_Previous_Leave(object sender, EventArgs e)
        {
            this.customButton_Previous.BackgroundImage = Properties.Resources.btn_lib_l;
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_NextPage_Enter(object sender, EventArgs e)
        {
            this.customButton_NextPage.BackgroundImage = Properties.Resources.btn_lib_r_h;
        }

        /// <summary>
        /// フォーカスが移動した際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void button_NextPage_Leave(object sender, EventArgs e)
        {
            this.customButton_NextPage.BackgroundImage = Properties.Resources.btn_lib_r;
        }

        #region　新データ投入

        /// <summary>
        /// ドラッグ＆ドロップ時に呼ばれるイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DragEventArgs</param>
        private void ThumbnailList_Bookshelf_DragDrop(object sender, DragEventArgs e)
        {
            // The wait cursor is reset in finally so it clears even when reading or parsing
            // throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                // flag records whether at least one file was stored, so the list is reloaded once
                // after the loop instead of once per file.
                bool flag = false;
                BookData getbook = new BookData();
                WritingBookData getdata = new WritingBookData();

                // When the drop holds no file list, GetData returns null and the Length access
                // below throws, which ends in the catch and its read-error message.
                string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);

                // EPUBファイルを追加
                string droppedFileName = null;
                for (int i = 0; i < filePaths.Length; i++)
                {
                    // With flag 1 a file already in the store shows an error naming it and is
                    // skipped; the remaining dropped files are still processed.
                    if (this.IsNoExistsFile(filePaths[i], Common.ErrorMessageFlag.MESSAGE))
                    {
                        // DataSet
                        getbook.thumbBaseHeight = this.ThumbnailList_Bookshelf.ImageHieght;
                        getbook.thumbBaseWidth = this.ThumbnailList_Bookshelf.ImageWidth;
                        // The drop is the one path in this form that passes messageFlag 1 to
                        // GetEPUBData.
                        getbook.messageFlag = Common.ErrorMessageFlag.MESSAGE;

                        // EPUBファイルを解析
                        getdata = getbook.GetEPUBData(filePaths[i]);

                        // 書籍情報を保存
                        if (!String.IsNullOrEmpty(getdata.ID))
                        {
                            this.CreateBookData(getdata);
                            flag = true;
                            // droppedFileName keeps the last file that was stored, and that book is
                            // the one selected afterwards.
                            droppedFileName = filePaths[i];
                        }
                    }
                }

                // Nothing is reloaded or redrawn when every dropped file was a duplicate or failed
                // to parse.
                if (flag == true)
                {

                    // DataSetし直してリストアップ
                    this.GetBookDataList();

                    // ソート
                    this.DataSort();

                    int index = -1;
                    if (!string.IsNullOrEmpty(droppedFileName))
                    {
                        index = this.GetIndexToFileName(droppedFileName);
                    }

                    // Same page arithmetic as at load: with GridCount 8, a new book landing at
                    // index 20 puts pageNo at 3 and, below, the selected slot at 4.
                    pageNo = index / this.ThumbnailList_Bookshelf.GridCount + 1;

                    this.Redraw();


                    ThumbnailList_Bookshelf.SelectedIndex = index % this.ThumbnailList_Bookshelf.GridCount;
                    ThumbnailList_Bookshelf.ThumbnailList_SetSelectedFrame(ThumbnailList_Bookshelf.SelectedIndex);
                }
            }
            catch
            {
                // Any exception from reading, parsing or storing reports one generic error for the
                // whole drop; files stored before the failure remain stored.
                MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// ファイルが本棚に未登録か確認する
        /// </summary>
        /// <param name="filePath">string</param>
        /// <param name="massegeFlag">int</param>
        /// <returns>bool</returns>
        private bool IsNoExistsFile(string filePath, int massegeFlag)
        {
            // Returns true when the path is not yet registered, meaning the file may be imported;
            // massegeFlag 1 also tells the user about a duplicate, 0 stays silent.
            XMLConnector df = new XMLConnector();

            // 登録済みでメッセージを表示する場合
            if (df.IsFilepath(filePath) && massegeFlag == Common.ErrorMessageFlag.MESSAGE)
            {
                // The message is a resource format string filled in with the duplicate path.
                string errtext = String.Format(Properties.Resources.ExistFileText, filePath);
                string errTitle = Properties.Resources.Error;
                MessageBox.Show(errtext, errTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // 登録済みでメッセージを表示しない場合
            if (df.IsFilepath(filePath) && massegeFlag == Common.ErrorMessageFlag.NOMESSAGE)
            {
                return false;
            }

            // Reached for any unregistered path, and also for a registered one when massegeFlag is
            // neither 0 nor 1.
            return true;
        }

        /// <summary>
        /// ディドラッグ＆ドロップ可領域に入ったら呼ばれるイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DragEventArgs</param>
        private void ThumbnailList_Bookshelf_DragEnter(object sender, DragEventArgs e)
        {
            // DragDrop有効
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// ダブルクリックしたら呼ばれるイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ThumbnailList_Bookshelf_DoubleClick(object sender, EventArgs e)
        {

            // リストが選択されていなければ未処理
             if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                return;
            }


            XMLConnector df = new XMLConnector();

            // 選択したリストからファイルパスを取得
            int selectindex = this.ThumbnailList_Bookshelf.SelectedIndex + (this.ThumbnailList_Bookshelf.GridCount * (pageNo - 1));

            // Same absolute index as in the Open menu handler, slot plus GridCount times the
            // earlier pages.
            string id = this.BookList[selectindex].ID;

            string startPath = df.GetStartPath(id);

            // There is no blank-path check here; StartViewer's File.Exists is false for a blank or
            // missing path and shows the missing-file message instead.
            this.StartViewer(startPath);

        }

        /// <summary>
        /// キーを押し離したら呼ばれるイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">KeyEventArgs</param>
        private void ThumbnailList_Bookshelf_KeyUp(object sender, KeyEventArgs e)
        {
            // 削除ボタンだった場合に削除処理
            if (e.KeyData == Keys.Delete)
            {
                // The Delete key runs the same confirm-and-remove path as the context menu item.
                if (this.DeleteBookData())
                {
                    this.GetBookDataList();

                    // ソート
                    this.DataSort();
                    // 描画
                    this.Redraw();
                }
            }
        }

        #endregion
        #endregion



   
        #region 内部メソッド

        /// <summary>
        /// ブックファイルを開く
        /// </summary>
        /// <param name="bookName">string</param>
        private void StartViewer(string bookName)
        {
            // The viewer is looked up beside the running executable, under the file name held in
            // the StartApp setting, not in the working directory.
            Assembly current = Assembly.GetEntryAssembly();
            string currentPath = Path.GetDirectoryName(current.Location);
            string targetPath = Path.Combine(currentPath, Properties.Settings.Default.StartApp);

            // ブックがない時処理しない
            if (!File.Exists(bookName))
            {
                // 本データがないメッセージ
                string errtext = String.Format(Properties.Resources.NoFile, bookName);
                string errTitle = Properties.Resources.Error;
                MessageBox.Show(errtext, errTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // アプリケーションが存在するか確認
            if (File.Exists(targetPath))
            {
                // リストが選択されていたら保存
               if (this.ThumbnailList_Bookshelf.SelectedIndex != Common.Limit.NOSELECTED)
                {
                    // The selected book's ID is saved before launch so the next Load selects it
                    // again.
                    int selectindex = this.ThumbnailList_Bookshelf.SelectedIndex + (this.ThumbnailList_Bookshelf.GridCount * (pageNo - 1));
                    Properties.Settings.Default.SelectedItem = this.BookList[selectindex].ID;
                    // Settings are written now rather than at exit; the book path is then wrapped
                    // in double quotes so a path with spaces reaches the viewer as one argument.
                    Properties.Settings.Default.Save();
                }

                // 本のファイルにダブルクォーテーションをつける
                bookName = String.Format("\"{0}\"", bookName);

                // ビューワーを起動
                // The returned Process object is released at once; the viewer runs on.
                Process.Start(targetPath, bookName)?.Dispose();
            }
            // アプリケーションがない場合処理しない
            else
            {
                // アプリケーションがないメッセージ
                string errtext = Properties.Resources.NoApplications;
                string errTitle = Properties.Resources.Error;
                MessageBox.Show(errtext, errTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// 書籍情報を保存する
        /// </summary>
        /// <param name="bookData">WritingBookData</param>
        private void CreateBookData(WritingBookData bookData)
        {
            // Each call uses its own XMLConnector; XMLWriter adds the parsed book to the store,
            // and callers reload BookList afterwards to see it.
            XMLConnector df = new XMLConnector();

            // XMLファイルに書き込み
            df.XMLWriter(bookData);
        }

        /// <summary>
        /// 本棚データを読み込む
        /// </summary>
        private void GetBookDataList()
        {
            // The search text and sortKind both go to XMLReader, so filtering happens in the
            // store; DataSort later orders the result in memory.
            XMLConnector df = new XMLConnector();

            // 検索文字列とソート順でデータを取得
            WritingBookData[] readData = df.XMLReader(this.textBox_Search.Text, this.sortKind);

            // サムネイルリストと本棚データをクリア
            ThumbnailList_Bookshelf.Clear();
            // The grid and BookList are both emptied before refilling, so BookList always equals
            // the latest query result and old page positions mean nothing until Redraw runs.
            this.BookList.Clear();

            foreach (WritingBookData data in readData)
            {
                // Only the fields the grid and the details dialog use are copied into a new
                // BookData per record.
                BookData book = new BookData();
                book.ID = data.ID;
                book.COVERIMAGE = data.COVERIMAGE;
                book.AUTHOR = data.AUTHOR;
                book.TITLE = data.TITLE;
                book.PUBLICATIONDATES = data.PUBLICATIONDATES;
                book.PUBLISHER = data.PUBLISHER;
                this.BookList.Add(book);
            }
        }

        /// <summary>
        /// ソートを行うメソッド
        /// </summary>
        private void SortAuthor()
        {
            // List.Sort is not stable, so books the comparer ranks as equal can swap places
            // between sorts.
            BookData.ComparerAuthor comparer = new BookData.ComparerAuthor();
            this.BookList.Sort(comparer);
        }

        /// <summary>
        /// ソートを行うメソッド
        /// </summary>
        private void SortTitle()
        {
            // Title order uses BookData's own comparer; DataSort picks this method for sortKind 0.
            BookData.ComparerTitle comparer = new BookData.ComparerTitle();
            this.BookList.Sort(comparer);
        }


        /// <summary>
        /// Bookshelfクラスの最小サイズを取得する
        /// </summary>
        /// <returns>Size</returns>
        private Size GetMinWindowSize()
        {
            // thumbnailListのサイズ取得
            int thumbnailLWidth = (ThumbnailList_Bookshelf.ImageWidth) + (ThumbnailList_Bookshelf.PaddingWidth * 2);
            // With the designer values one cell is 100 + 2×30 = 160 wide and 132 + 2×5 = 142 high,
            // so clippingSize is 160; the bar adds 17 + 2×5 = 27, giving a grid row of 187.
            int thumbnailLHeight = (ThumbnailList_Bookshelf.ImageHieght) + (ThumbnailList_Bookshelf.PaddingHeight * 2);

            // thumbnailのThubnail作る時にクリッピングする縦横のサイズを計算
            int clippingSize = Math.Max(thumbnailLWidth, thumbnailLHeight);

            // thumbnailのバーの表示域を取得
            int barlHeight = ThumbnailList_Bookshelf.BarHeight + (ThumbnailList_Bookshelf.BarPadding * 2);

            // 1グリッド表示域を求める
            int gList = clippingSize + barlHeight;

            // タイトルのボタンのサイズ計算
            int titleBar = this.panel_ToolBar.Size.Height;

            // pageボタンのサイズ計算
            int pageBar = this.panel_PageBar.Size.Height;

            // W、HのMinサイズ（1グリッド分のサイズ指定）
            int minWidth = (clippingSize * Common.Limit.MINCOLS) + Common.Limit.OUTLINEWIDTH;
            // Four columns plus 16 for the frame give 4×160 + 16 = 656; two rows give 2×187 plus
            // the tool bar, the page bar, one PaddingHeight and 37, the same 37 that
            // SetThumbnailListSize and WndProc subtract for the non-grid area.
            int minHeight = ((gList) * Common.Limit.MINROWS) + titleBar + pageBar + ThumbnailList_Bookshelf.PaddingHeight + Common.Limit.OUTLINEHEIGHT;

            return new Size(minWidth, minHeight);
        }

        /// <summary>
        ///  サムネイルリストのサイズ設定
        /// </summary>
        private void SetThumbnailListSize()
        {
            // ThumbnailListの位置、外のラインの幅
            int locationX = this.panel_ToolBar.Location.X;

            // ThumbnailListの位置、幅
            int locationY = this.panel_ToolBar.Size.Height;
            
            // ThumbnailListのLocationを指定
            ThumbnailList_Bookshelf.Location = new Point(locationX, locationY);

            // ThumbnailListのサイズを指定
            int ThumbnailListWidth = this.Size.Width - Common.Limit.OUTLINEWIDTH;
            // The grid fills the space between the tool bar and the page bar: width is the form
            // width minus 16, height the form height minus both bars and 37.
            int ThumbnailListHeight = this.Size.Height - (this.panel_PageBar.Height + this.panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT);

            ThumbnailList_Bookshelf.ClientSize = new Size(ThumbnailListWidth, ThumbnailListHeight);
        }

        /// <summary>
        /// ページ送りボタンの表示を切り替える
        /// </summary>
        /// <param name="index">Index</param>
        private void DisplayPageButton(Index index)
        {
            // index.START and index.END bound the books on the shown page, with END exclusive as
            // SetBookDataList's loop uses it.
            int total = this.BookList.Count;

            #region previosボタンを表示するかどうか
            // Previous is hidden on the page that starts at book 0.
            if (index.START == 0)
            {
                this.customButton_Previous.Visible = false;
            }
            else
            {
                this.customButton_Previous.Visible = true;
            }

            // NextPage is hidden when the page ends at the last book, for example END 17 with 17
            // books.
            if (index.END == total)
            {
                this.customButton_NextPage.Visible = false;
            }
            else
            {
                this.customButton_NextPage.Visible = true;
            }

            #endregion
        }


        /// <summary>
        /// 書籍情報を取得
        /// </summary>
        private void SetBookDataInfo()
        {
            XMLConnector df = new XMLConnector();

            // 選択したリストからファイルパスを取得
            int selectindex=this.ThumbnailList_Bookshelf.SelectedIndex + (this.ThumbnailList_Bookshelf.GridCount * (pageNo-1));

            // Absolute index of the selection, as in the Open handler; the ID then fetches the
            // full record from the store.
            string id = this.BookList[selectindex].ID;

            BookDataInfo bInfo = new BookDataInfo();

            // 書籍データを獲得
            bInfo.bookdata = df.GetBookDataInfo(id);
            
            // 書籍データのカバーの生成
            string eImg = Path.Combine(Properties.Settings.Default.CoverImageDirectory,bInfo.bookdata.COVERIMAGE);
            // The dialog gets the same cover as the grid, real or drawn placeholder, through
            // CreateCoverImage with the absolute index.
            bInfo.cover = this.CreateCoverImage(eImg, selectindex);
            
            // 書籍データダイアログを呼ぶ
            bInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            bInfo.ShowDialog();
            // The cover is disposed after the modal dialog closes, which also releases the lock
            // Image.FromFile keeps on a real cover file.
            bInfo.cover.Dispose();
            bInfo.Dispose();
        }

        /// <summary>
        /// サンプルデータを作成する
        /// </summary>
        private void CreateSampleData()
        {

            // 実行ファイルのフォルダを指定
            Assembly current = Assembly.GetEntryAssembly();
            // The sample folder is looked up beside the executable, not in the working directory
            // the constructor switched to.
            string currentPath = Path.GetDirectoryName(current.Location);

            string sampleDir = Path.Combine(currentPath, "sample");

            XMLConnector xmlCon = new XMLConnector();
            // The data file is created before any sample book is stored, and even when there is no
            // sample folder at all.
            xmlCon.CreateDataFile();

            // サンプルのフォルダがあれば書籍情報を登録
            if (Directory.Exists(sampleDir))
            {
                BookData getbook = new BookData();
                WritingBookData getdata = new WritingBookData();

                // Every file in the folder is tried whatever its extension; a blank ID from
                // GetEPUBData skips the file.
                string[] filePaths =System.IO.Directory.GetFiles( sampleDir);

                for (int i = 0; i < filePaths.Length; i++)
                {
                    getdata = new WritingBookData();
                    // DataSet
                    getbook.thumbBaseHeight = this.ThumbnailList_Bookshelf.ImageHieght;
                    getbook.thumbBaseWidth = this.ThumbnailList_Bookshelf.ImageWidth;
                    getbook.messageFlag = Common.ErrorMessageFlag.NOMESSAGE;

                    // EPUBファイルを解析
                    getdata = getbook.GetEPUBData(filePaths[i]);

                    // 書籍情報を保存
                    if (!String.IsNullOrEmpty(getdata.ID))
                    {
                        CreateBookData(getdata);
                    }
                }
            }
        }


        /// <summary>
        /// フレームワークからの命令を登録
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            // iGridSize is a cell's width and iSpace a row's height, cover plus bar plus 5; with
            // ThumbSize 160 and BarHeight 17 they are 160 and 182.
            int iGridSize = ThumbnailList_Bookshelf.ThumbSize;
            int iSpace = ThumbnailList_Bookshelf.ThumbSize + ThumbnailList_Bookshelf.BarHeight + 5;

            // サイズ変更メッセージの場合
            if (m.Msg == Common.WinMessage.WM_SIZING)
            {
                //現在フォームサイズ
                int iLeft = Marshal.ReadInt32(m.LParam, 0);
                // During sizing LParam points at the proposed window rectangle as four 32-bit
                // ints, left, top, right and bottom; the values are adjusted and written back to
                // the same place.
                int iTop = Marshal.ReadInt32(m.LParam, 4);
                int iRight = Marshal.ReadInt32(m.LParam, 8);
                int iBottom = Marshal.ReadInt32(m.LParam, 12);

                int iWidth = iRight - iLeft;
                int iHeight = iBottom - iTop;

                // 1グリッド以下の横の幅
                int iWidthMod = (iWidth % iGridSize) - Common.Limit.OUTLINEWIDTH;

                // 1グリッド以下の縦の高さ
                int iHeightMod = (iHeight - (panel_PageBar.Height + panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT)) % iSpace;

                // グリッド数
                int iWidthCont = iWidth / iGridSize;
                // The non-grid height is both bars plus 37, the same figure SetThumbnailListSize
                // uses, so only the grid part is divided into rows.
                int iHeightCount = (iHeight - (panel_PageBar.Height + panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT)) / iSpace;

                // 価値　
                int iWidthResult = iGridSize / 2;
                // Half a cell is the rounding threshold: a leftover larger than half adds one more
                // column or row, a smaller one is dropped.
                int iHeightResult = iSpace / 2;


                if (iWidthResult < iWidthMod)
                {
                    // Example: a 780-pixel drag gives 780 % 160 - 16 = 124, above 80, so the width
                    // becomes 5×160 + 16 = 816; a 700-pixel drag gives 44 and snaps to 4×160 + 16
                    // = 656.
                    iWidth = iGridSize * (iWidthCont + 1) + Common.Limit.OUTLINEWIDTH;
                }
                else
                {
                    iWidth = iGridSize * iWidthCont + Common.Limit.OUTLINEWIDTH;
                }

                if (iHeightResult < iHeightMod)
                {
                    // Height rounds the same way in rows of iSpace and adds the bars, the 37 and a
                    // further 16, matching the frame height SetWindowSetting uses.
                    iHeight = iSpace * (iHeightCount + 1) + panel_PageBar.Height + panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT + Common.ThumbnailList.LACKHEIGHT;
                }
                else
                {
                    iHeight = iSpace * iHeightCount + panel_PageBar.Height + panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT + Common.ThumbnailList.LACKHEIGHT;
                }

                // WParam names the edge or corner being dragged; only those edges move, so the
                // opposite edges stay where the user left them.
                switch (m.WParam.ToInt32())
                {
                    // Left
                    case Common.WinMessage.WMSZ_LEFT:
                        iLeft = iRight - iWidth;
                        break;
                    // Right
                    case Common.WinMessage.WMSZ_RIGHT:
                        iRight = iLeft + iWidth;
                        break;
                    // Top
                    case Common.WinMessage.WMSZ_TOP:
                        iTop = iBottom - iHeight;
                        break;
                    // Bottom
                    case Common.WinMessage.WMSZ_BOTTOM:
                        iBottom = iTop + iHeight;
                        break;
                    // TopLeft
                    case Common.WinMessage.WMSZ_TOPLEFT:
                        iTop = iBottom - iHeight;
                        iLeft = iRight - iWidth;
                        break;
                    // TopRight
                    case Common.WinMessage.WMSZ_TOPRIGHT:
                        iRight = iLeft + iWidth;
                        iTop = iBottom - iHeight;
                        break;
                    // BottomLeft
                    case Common.WinMessage.WMSZ_BOTTOMLEFT:
                        iLeft = iRight - iWidth;
                        iBottom = iTop + iHeight;
                        break;
                    // BottomRight
                    case Common.WinMessage.WMSZ_BOTTOMRIGHT:
                        iRight = iLeft + iWidth;
                        iBottom = iTop + iHeight;
                        break;
                    // Any other WParam leaves the rectangle as proposed, and the unchanged values
                    // are still written back.
                    default:
                        break;
                }

                // Writing the adjusted rectangle back into the message is what makes the system
                // use the snapped size.
                Marshal.WriteInt32(m.LParam, 0, iLeft);
                Marshal.WriteInt32(m.LParam, 4, iTop);
                Marshal.WriteInt32(m.LParam, 8, iRight);
                Marshal.WriteInt32(m.LParam, 12, iBottom);

                // ThumbnailListのLocationを指定
                this.SetThumbnailListSize();
            }

            // COPYDATAの場合
            if (m.Msg == WM_COPYDATA)
            {

                //【受信返信】
                COPYDATASTRUCT CDS = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                // cbData bytes are copied out of the sender's buffer and decoded with
                // Encoding.Default, the system ANSI code page, so the sender has to encode the
                // path the same way.
                byte[] receivedBytes = new byte[CDS.cbData];
                Marshal.Copy(CDS.lpData, receivedBytes, 0, CDS.cbData);
                string receivedPath = Encoding.Default.GetString(receivedBytes);

                BookData getbook = new BookData();
                WritingBookData getdata = new WritingBookData();

                // 第２引数から取得したファイルパスを第1引数の情報に受け渡し
                if (!string.IsNullOrEmpty(receivedPath))
                {
                    // Same branch as at load: a registered path is only opened, an unregistered
                    // one is parsed, stored without messages and then opened.
                    if (!this.IsNoExistsFile(receivedPath, Common.ErrorMessageFlag.NOMESSAGE))
                    {
                        // The received path is shown in a message box before the viewer opens it.
                        MessageBox.Show(String.Format("二重起動パス：{0}", receivedPath));
                        this.StartViewer(receivedPath);
                    }
                    else
                    {
                        // DataSet
                        getbook.thumbBaseHeight = this.ThumbnailList_Bookshelf.ImageHieght;
                        getbook.thumbBaseWidth = this.ThumbnailList_Bookshelf.ImageWidth;
                        getbook.messageFlag = Common.ErrorMessageFlag.NOMESSAGE;

                        // EPUBファイルを解析
                        getdata = getbook.GetEPUBData(receivedPath);

                        // 書籍情報を保存
                        if (!String.IsNullOrEmpty(getdata.ID))
                        {
                            this.CreateBookData(getdata);
                            this.StartViewer(receivedPath);
                        }
                    }
                }
                
                // DataSetし直してリストアップ
                this.GetBookDataList();

                // ソート
                this.DataSort();
                
                // After the reload the received path is looked up in the sorted list; if it is
                // missing, index -1 yields page 1 and no selection, as at load.
                int index =  this.GetIndexToFileName(receivedPath);

                pageNo= index / this.ThumbnailList_Bookshelf.GridCount + 1;

                this.Redraw();

                ThumbnailList_Bookshelf.SelectedIndex = index % this.ThumbnailList_Bookshelf.GridCount;

                ThumbnailList_Bookshelf.ThumbnailList_SetSelectedFrame(ThumbnailList_Bookshelf.SelectedIndex);

                // The selection is saved only for a book that was actually found.
                if(index>-1)
                {
                    Properties.Settings.Default.SelectedItem = this.BookList[index].ID;
                    Properties.Settings.Default.Save();
                }

            }

            // Every message, including the two handled above, still goes on to the base form.
            base.WndProc(ref m);

        }

        /// <summary>
        /// 別プロセスから開かれた時に親をアクティブにする
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Bookshelf_Deactivate(object sender, System.EventArgs e)
        {
            this.ThumbnailList_Bookshelf.Focus();
        }

        /// <summary>
        /// リサイズ時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Bookshelf_Resize(object sender, EventArgs e)
        {
            // ソート
            this.DataSort();

            // index stays 0 only before a Redraw has recorded the grid count, so the first slot
            // of the current page is selected after the redraw.
            int index = 0;

            // With nothing selected only the grid is redrawn and no slot is chosen.
            if(this.ThumbnailList_Bookshelf.SelectedIndex==Common.Limit.NOSELECTED)
            {
                // 描画
                this.Redraw();
                return;
            }
            else if (oldGridCount> 0)
            {
                // Absolute index under the grid of the last Redraw, the current page and the slot
                // selected now: grid 8, page 2, slot 3 gives 11; with a new grid of 12, pageNo
                // becomes 11 / 12 + 1 = 1 and the slot becomes 11.
                index = this.oldGridCount * (this.pageNo - 1) + this.ThumbnailList_Bookshelf.SelectedIndex;
                pageNo = index / this.ThumbnailList_Bookshelf.GridCount + 1;
            }
            
            // 描画
            this.Redraw();

            this.ThumbnailList_Bookshelf.SelectedIndex = index % this.ThumbnailList_Bookshelf.GridCount;
            this.ThumbnailList_Bookshelf.ThumbnailList_SetSelectedFrame(this.ThumbnailList_Bookshelf.SelectedIndex);

        }

        /// <summary>
        /// 検索エンターキーのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">KeyEventArgs</param>
        private void textBox_Search_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter reloads from the store with the box text as filter and goes back to page 1,
            // since old page numbers do not fit the new result.
            if (e.KeyData == Keys.Enter)
            {
                this.GetBookDataList();
                // ページを１に戻す
                pageNo = 1;

                // ソート
                this.DataSort();
                // 描画
                this.Redraw();
            }
        }

        /// <summary>
        /// ContextMenuがOpenされたときのイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CancelEventArgs</param>
        private void contextMenuStrip_ListView_Opening(object sender, CancelEventArgs e)
        {
            // Open, Delete and details need a selected book and are disabled otherwise; the
            // cover-font item always stays enabled.
            if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                this.OpenToolStripMenuItem.Enabled = false;
                this.DeleteToolStripMenuItem.Enabled = false;
                this.BookInfoToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.OpenToolStripMenuItem.Enabled = true;
                this.DeleteToolStripMenuItem.Enabled = true;
                this.BookInfoToolStripMenuItem.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// 削除をする
        /// </summary>
        private bool DeleteBookData()
        {
            // リストが選択されていなければ未処理
            if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                return false;
            }

            // Absolute index of the selection, slot plus GridCount times the earlier pages.
            int selectindex = this.ThumbnailList_Bookshelf.SelectedIndex + (this.ThumbnailList_Bookshelf.GridCount * (pageNo - 1));

            // 削除確認
            string text = String.Format(Properties.Resources.DeleteText, this.BookList[selectindex].TITLE);

            // Button2, No, is the default, so pressing Enter at the prompt keeps the book.
            if (MessageBox.Show(text, Properties.Resources.DeleteTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return false;
            }

            // リストが選択されていればデータ削除
            XMLConnector df = new XMLConnector();

            // ファイルパスを取得
            string id = this.BookList[selectindex].ID;

            // データ削除
            df.DeleteBookData(id, BookList[selectindex].TITLE);

            // The title is passed along with the ID to the store; true tells callers to reload,
            // sort and redraw.
            return true;
        }

        /// <summary>
        /// 表示のリストを更新
        /// </summary>
        private void Redraw()
        {
            Cursor = Cursors.WaitCursor;
            // 1ページ分のサムネイルの数を取得
            int iDispGridViewCount = ThumbnailList_Bookshelf.GridCount;

            // 本棚データの長さを取得
            int iAllCount = this.BookList.Count;

            // Page count rounded up: 17 books with GridCount 8 give 3 pages.
            decimal maxNumber = Math.Ceiling((decimal)this.BookList.Count / this.ThumbnailList_Bookshelf.GridCount);
            // Only pages past the last are pulled back, e.g. pageNo 4 becomes 3 after deletions;
            // with no books the count is 0 and page 1 stays because of the pageNo > 1 test.
            if ( maxNumber < this.pageNo && this.pageNo > 1)
            {
                this.pageNo = (int)maxNumber;
            }

            // oldGridCount records the grid the page is drawn with, which Bookshelf_Resize uses
            // to rebuild the absolute index.
            oldGridCount = iDispGridViewCount;

            // 表示する本棚のインデックスを計算
            Index index = this.paging.GetDisplayIndex(iDispGridViewCount, ref pageNo, iAllCount);
            // GetDisplayIndex takes pageNo by ref, so it can adjust the page as well as return the
            // START and END bounds used for the thumbnails and the page buttons.
            this.SetBookDataList(index);

            // 現在表示しているページの情報を取得
            this.DisplayPageButton(index);

            // 再描画
            currentWindowSizeHeight = this.Size.Height;
            currentWindowSizeWidth = this.Size.Width;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// 本棚データからサムネイルを生成
        /// </summary>
        /// <param name="index">Index</param>
        private void SetBookDataList(Index index)
        {
            // サムネイルリストをクリア
            ThumbnailList_Bookshelf.Clear();

            // サムネイルを生成
            for (int i = index.START; i < index.END; i++)
            {
                // Cover paths are the CoverImageDirectory setting joined with the stored cover
                // file name.
                string eImg = Path.Combine(Properties.Settings.Default.CoverImageDirectory, BookList[i].COVERIMAGE);
                Image tn = this.CreateCoverImage(eImg, i);
                ThumbnailList_Bookshelf.Add(tn);
                // Each image is disposed as soon as Add returns, which also frees the lock
                // Image.FromFile holds on a real cover file.
                tn.Dispose();
            }
        }

        /// <summary>
        /// 表紙書き込みの処理
        /// </summary>
        /// <param name="filePath">string</param>
        /// <param name="index">int</param>
        /// <returns>Image</returns>
        private Image CreateCoverImage(string filePath, int index)
        {
            Image image;
            // A placeholder is drawn when the cover field is blank or the file is gone; index must
            // be an absolute BookList index, not a grid slot.
            if (!System.IO.File.Exists(filePath) || String.IsNullOrEmpty(this.BookList[index].COVERIMAGE))
            {
                // 表紙データがない時。白紙に書き込み
                image = CreateNoneCoverImage(BookList[index].TITLE, BookList[index].AUTHOR, BookList[index].ID);
            }
            else
            {
                // 表紙データから取得
                image = Image.FromFile(filePath);
            }

            // The caller owns the returned image and disposes it.
            return image;
        }

        /// <summary>
        /// 表紙生成処理
        /// </summary>
        /// <param name="title">string</param>
        /// <param name="author">string</param>
        /// <param name="ID">string</param>
        /// <returns>Image</returns>
        private Image CreateNoneCoverImage(String title, string author, string ID)
        {
            // 白紙を白紙のフォルダから取得
            // The blank cover bitmap from the resources is the drawing surface; its size bounds
            // the text boxes built below.
            Image tn = Properties.Resources.img_book_b;

            // Graphicsを作る。
            Graphics g = Graphics.FromImage(tn);

            #region　表紙に本のタイトルを書く

            // Graphics に表示する文字列を指定。
            Font fontTitle = new Font(Properties.Settings.Default.FontFamily, Properties.Settings.Default.TitleFontSize);

            // 簡単な書式設定を指定
            StringFormat sFormatTitle = new StringFormat();

            //水平位置を中央
            sFormatTitle.Alignment = StringAlignment.Center;

            //長い文字列の省略法を指定
            sFormatTitle.Trimming = StringTrimming.EllipsisWord;

            // ボックスの設定
            RectangleF recTitle = CreateTitleRectangleF(tn);
            #endregion　

            #region　表紙に作者名を書く

            // Graphics に表示する文字列を指定。
            Font fontAuthor = new Font(Properties.Settings.Default.FontFamily, Properties.Settings.Default.AuthorFontSize);

            // 簡単な書式設定を指定
            StringFormat sFormatAuthor = new StringFormat();

            //水平位置を中央
            sFormatAuthor.Alignment = StringAlignment.Center;

            //垂直方向の表示位置はパネルの下の方に下から何行表示で書く
            sFormatAuthor.LineAlignment = StringAlignment.Far;

            //長い文字列の省略法を指定
            sFormatAuthor.Trimming = StringTrimming.EllipsisCharacter;


            // ボックスの設定
            RectangleF recAuthor = CreateAuthorRectangleF(tn);
            #endregion

            // Commas in the author string become line breaks so several authors stack one per
            // line; as the author box is aligned to its bottom, extra lines grow upward.
            author = author.Replace(",", "\r\n");

            // アンチエイリアスを利かせる
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // 文字列を描画
            g.DrawString(title, fontTitle, Brushes.Black, recTitle, sFormatTitle);
            // The title is centred in its box at the top and trimmed at a word with an ellipsis;
            // the author is centred, bottom-aligned and trimmed at a character.
            g.DrawString(author, fontAuthor, Brushes.Black, recAuthor, sFormatAuthor);

            //Graphicsオブジェクトのリソースを解放
            g.Dispose();
            fontTitle.Dispose();
            fontAuthor.Dispose();
            sFormatTitle.Dispose();
            sFormatAuthor.Dispose();

            return tn;
        }

        /// <summary>
        /// RectangleFを表紙のタイトル自動生成
        /// </summary>
        /// <param name="cover">Image</param>
        /// <returns>RectangleF</returns>
        private RectangleF CreateTitleRectangleF(Image cover)
        {
            float title_w = Properties.Settings.Default.TitleWidth;
            float title_h = Properties.Settings.Default.TitleHieght;
            // The configured width shrinks to fit inside the cover less a margin on each side: a
            // 100-wide cover with TitleWidth 90 and TitleMargin 10 gets 100 - 20 = 80.
            if (cover.Size.Width < title_w + (Properties.Settings.Default.TitleMargin * 2))
            {
                title_w = cover.Size.Width - (Properties.Settings.Default.TitleMargin * 2);
            }
            // The box height is capped at the cover height.
            if (cover.Size.Height < title_h)
            {
                title_h = cover.Size.Height;
            }
            // The box is centred horizontally, x = (100 - 80) / 2 = 10 in that example; its top
            // comes straight from TitleFontY.
            float title_x = (cover.Size.Width - title_w) / 2;
            float title_y = Properties.Settings.Default.TitleFontY;
            return new RectangleF(title_x, title_y, title_w, title_h);
        }

        /// <summary>
        /// RectangleFを表紙のAuthor自動生成
        /// </summary>
        /// <param name="cover">Image</param>
        /// <returns>RectangleF</returns>
        private RectangleF CreateAuthorRectangleF(Image cover)
        {

            float author_w = Properties.Settings.Default.AuthorWidth;
            float author_h = Properties.Settings.Default.AuthorHeight;
            // Same width rule as the title box, using AuthorWidth and AuthorMargin.
            if (cover.Size.Width < author_w + (Properties.Settings.Default.AuthorMargin * 2))
            {
                author_w = cover.Size.Width - (Properties.Settings.Default.AuthorMargin * 2);
            }
            if (cover.Size.Height < author_h)
            {
                author_h = cover.Size.Height;
            }
            float author_x = (cover.Size.Width - author_w) / 2;
            // The box sits AuthorButtom above the cover's bottom edge: cover height 132, box
            // height 30 and AuthorButtom 5 give y = 132 - 35 = 97.
            float author_y = cover.Size.Height - (author_h + Properties.Settings.Default.AuthorButtom);
            return new RectangleF(author_x, author_y, author_w, author_h);
        }

        /// <summary>
        /// ファイルパスから本棚データのインデックスを取得
        /// </summary>
        /// <param name="fileName">string</param>
        /// <returns>int</returns>
        private int GetIndexToFileName(string fileName)
        {
            // Maps a file path to its stored ID and then to its position in the current filtered
            // and sorted BookList; the result is -1 when that ID is not in the list, for example
            // when the search text hides the book.
            int index = -1;
            XMLConnector df = new XMLConnector();

            //　ファイルパスからIDを取得
            string id = df.GetID(fileName);

            for (int i = 0; i < this.BookList.Count; i++)
            {
                if (String.Equals(id, this.BookList[i].ID))
                {
                    index = i;
                    return index;
                }
            }
            return index;
        }

        /// <summary>
        /// IDから本棚データのインデックスを取得
        /// </summary>
        /// <param name="ID">string</param>
        /// <returns>int</returns>
        private int GetIndexToID(string ID)
        {
            // Same search by ID alone, without asking the store.
            int index = -1;
 
            for (int i = 0; i < this.BookList.Count; i++)
            {
                if (String.Equals(ID, this.BookList[i].ID))
                {
                    index = i;
                    return index;
                }
            }
            return index;
        }

        /// <summary>
        /// データをソートする
        /// </summary>
        private void DataSort()
        {
            // Besides ordering BookList, this keeps the button images and the TitleButtonClick and
            // AuthorButtonClick flags in line with sortKind; any other sortKind value leaves both
            // the order and the buttons untouched.
            if (this.sortKind == Common.SortKind.AUTHER)
            {
                SortAuthor();
                AuthorButtonClick = Common.ButtonStatus.Press;
                TitleButtonClick = Common.ButtonStatus.NoPress;
                this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth_h;
                this.customButton_Title.BackgroundImage = Properties.Resources.btn_title;
            }
            else if (this.sortKind == Common.SortKind.TITLE)
            {
                // ソート
                SortTitle();
                TitleButtonClick = Common.ButtonStatus.Press;
                AuthorButtonClick = Common.ButtonStatus.NoPress;
                this.customButton_Title.BackgroundImage = Properties.Resources.btn_title_h;
                this.customButton_Author.BackgroundImage = Properties.Resources.btn_auth;
            }
        }

        /// <summary>
        /// フォーカスが入った際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ThumbnailList_Bookshelf_Enter(object sender, EventArgs e)
        {
            // An empty shelf has nothing to frame.
            if (this.BookList.Count <= 0)
            {
                return;
            }


            if (this.ThumbnailList_Bookshelf.SelectedIndex == Common.Limit.NOSELECTED)
            {
                // Gaining focus with no selection draws the frame on the first slot.
                this.ThumbnailList_Bookshelf.ThumbnailList_SetSelectedFrame(0);

            }
        }

        /// <summary>
        /// フォーカスが離れた際のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs"</param>
        private void ThumbnailList_Bookshelf_Leave(object sender, EventArgs e)
        {
            // Leaving the grid removes the frame by passing -1.
            this.ThumbnailList_Bookshelf.ThumbnailList_DeleteSelectedFrame(Common.Limit.NOSELECTED);
        }

        /// <summary>
        /// 終了時イベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void Bookshelf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing persists the sort order and grid size through SaveWindowSetting.
            this.SaveWindowSetting();
        }

        /// <summary>
        /// ウインドウサイズの保存
        /// </summary>
        private void SaveWindowSetting()
        {
            Properties.Settings.Default.SelectedSortKind = this.sortKind;

            // Columns are stored as at least 4 and rows as at least 2, the same 4×2 grid that
            // GetMinWindowSize is built on.
            if (this.ThumbnailList_Bookshelf.ColsCount < Common.Limit.MINCOLS)
            {
                Properties.Settings.Default.ColsCount = Common.Limit.MINCOLS;
            }
            else
            {
                Properties.Settings.Default.ColsCount = this.ThumbnailList_Bookshelf.ColsCount;
            }

            if (this.ThumbnailList_Bookshelf.RowsCount < Common.Limit.MINROWS)
            {
                Properties.Settings.Default.RowsCount = Common.Limit.MINROWS;
            }
            else
            {
                Properties.Settings.Default.RowsCount = this.ThumbnailList_Bookshelf.RowsCount;
            }

            Properties.Settings.Default.Save();

        }

        /// <summary>
        /// ウインドウサイズを切り替える
        /// </summary>
        private void SetWindowSetting()
        {
            // sortKind is restored here, so this has to run before DataSort at load.
            this.sortKind = Properties.Settings.Default.SelectedSortKind;

            // フレームの高さを取得（パンダイズと枠の高さ）
            int framHight = (panel_PageBar.Height + panel_ToolBar.Height + Common.Limit.OUTLINEHEIGHT + Common.ThumbnailList.LACKHEIGHT);

            // ブロック高さ
            int gHight = this.ThumbnailList_Bookshelf.ThumbSize;

            // ブロック高さ + 画像の下にバー
            int gWHight = this.ThumbnailList_Bookshelf.ThumbSize + ThumbnailList_Bookshelf.BarHeight + 5;

            // ウインドウサイズの横幅
            int windowWidth = (gHight * Properties.Settings.Default.ColsCount) + Common.Limit.OUTLINEWIDTH;

            // ウインドウサイズの高さ
            int windowHeight = (gWHight * Properties.Settings.Default.RowsCount) + framHight;

            // With ThumbSize 160, BarHeight 17 and a saved 4×2 grid, the window is 160×4 + 16 =
            // 656 wide and 182×2 plus both bars plus 53 high, the same rounding WndProc applies
            // while sizing.
            this.Size = new Size(windowWidth, windowHeight);

            // The grid's own column and row counts are set after the window size.
            ThumbnailList_Bookshelf.ColsCount = Properties.Settings.Default.ColsCount;
            ThumbnailList_Bookshelf.RowsCount = Properties.Settings.Default.RowsCount;
        }

        /// <summary>
        /// 初期データを作成する
        /// </summary>
        private void CreateInitialData()
        {
            // 作業フォルダを設定
            string workDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Properties.Settings.Default.WorkDirectory);

            // Makes the working folder under local application data the current directory,
            // creating it first when needed, and then creates the data file when XMLPATH does not
            // exist; File.Exists on a relative XMLPATH looks inside that folder.
            if (Directory.Exists(workDirectory))
            {
                // カレントディレクトリを作業フォルダに移動
                System.IO.Directory.SetCurrentDirectory(workDirectory);
            }
            // 作業ファイルがない場合作業フォルダを生成
            else
            {
                // 作業フォルダを生成
                System.IO.Directory.CreateDirectory(workDirectory);

                // カレントディレクトリを作業フォルダに移動
                System.IO.Directory.SetCurrentDirectory(workDirectory);
            }

            // 本棚用のXMLファイルがない場合作成
            if (!File.Exists(Properties.Settings.Default.XMLPATH))
            {
                XMLConnector xmlcon = new XMLConnector();
                xmlcon.CreateDataFile();
            }
        }

        /// <summary>
        /// アップデートをチェックする
        /// </summary>
        private void ExcuteUpdate()
        {
            // Runs from the constructor, so an update dialog can appear before the bookshelf
            // window is shown.
            string versionNo = string.Empty;
            // アップデートをしない設定が無効ならアップデートをチェックする
            if (Properties.Settings.Default.UpdateCheck == Common.UpdateCheck.NODISPLAY)
            {
                // UpdateCheck equal to 1 skips the whole check; any other value lets it run.
                return;
            }

            // アップデートを確認し最新であったらダイヤログを呼ばない
            if (!IsUpdate(out versionNo))
            {
                return;
            }

            // The dialog is shown only when the server's version is newer than this executable's.
            DisplayUpdateDialog(versionNo);
        }

        /// <summary>
        /// アップデートを知らせるダイヤログを表示
        /// </summary>
        /// <param name="versionNo">string</param>
        private void DisplayUpdateDialog(string versionNo)
        {
            // ダイアログの表示
            UpdateDialog setting = new UpdateDialog();
            // The version text read from the server is handed to the dialog for display.
            setting.VearsionNo = versionNo; 
            setting.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            setting.ShowDialog();

            // ダイヤログの開放
            setting.Dispose();
        }

        /// <summary>
        /// アップデートを確認し最新であったらダイヤログを呼ばない
        /// </summary>
        /// <param name="versionNo">out string</param>
        private bool IsUpdate(out string versionNo)
        {
            bool flag = false;
            versionNo = string.Empty;
            try
            {
                // 時間切りの設定が有効でかつ、設定時間内であればアップデートチェック処理をしない
                if (this.IsTimeLimit())
                {
                    // Within the waiting period nothing is checked and the stored date is not
                    // touched.
                    return false;
                }

                // アップデートチェックの日を更新
                Properties.Settings.Default.LastUpdateDate = DateTime.Now.ToString();
                // The check date is stored before the network test, so the waiting period starts
                // even when the machine is offline or the request fails.
                Properties.Settings.Default.Save();

                // PCのネットが使えるか確認する
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    return false;
                }

                // 自分の実行ファイルのバージョンを取得
                Assembly current = Assembly.GetEntryAssembly();
                Version localVer = current.GetName().Version;
                List<int> localVersionNo = this.GetVersionNo(localVer.ToString());

                //文字コードを指定する
                Encoding enc = Encoding.GetEncoding("shift_jis");

                // The server file is read as Shift-JIS text with a 10-second timeout, and its line
                // breaks are stripped so the version string parses.
                WebRequest wreq = WebRequest.Create(@"http://updates.example/download/version.txt");

                wreq.Timeout = 10000;

                using (WebResponse wres = wreq.GetResponse())
                using (Stream st = wres.GetResponseStream())
                using (StreamReader sr = new StreamReader(st, enc))
                {
                    // WEB先のファイルを読み取り
                    versionNo = sr.ReadToEnd().Replace("\r", "").Replace("\n", "");
                    // 値を分解
                    List<int> remoteVersionNo = this.GetVersionNo(versionNo);

                    for (int i = 0; i < localVersionNo.Count; i++)
                    {
                        if (localVersionNo[i] < remoteVersionNo[i])
                        {
                            flag = true;
                            break;
                        }
                        else if (localVersionNo[i] > remoteVersionNo[i])
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // エラーが出たら何もしない
                flag = false;
            }
            // Any exception, such as a timeout, a non-numeric part or a remote version with fewer
            // parts than the local one, is caught and reported as no update.
            return flag;
        }


        /// <summary>
        /// バージョンを分解しリスト化
        /// </summary>
        /// <param name="strVersionNo">string</param>
        /// <returns>List<int></returns>
        private List<int> GetVersionNo(string strVersionNo)
        {
            List<int> versionNo = new List<int>();
            foreach (string str in strVersionNo.Split('.'))
            {
                // int.Parse throws on an empty or non-numeric part; IsUpdate's catch turns that
                // into no update.
                versionNo.Add(int.Parse(str));
            }

            return versionNo;
        }

        /// <summary>
        /// アップデートチェック処理が必要かどうか確認
        /// </summary>
        /// <returns>bool</returns>
        private bool IsTimeLimit()
        {
            // Returns true while the last check is still within UpdateDateLimit days, which tells
            // IsUpdate to skip.
            bool flag = true;

            // 時間きりが適用されていなければ、アップデート確認をする
            if (Properties.Settings.Default.UpdateDateLimit == 0)
            {
                // A limit of 0 turns the waiting period off, so every start checks.
                return false;
            }

            // 前回の確認日を取得
            DateTime lastTime;
            TimeSpan time;
            if (DateTime.TryParse(Properties.Settings.Default.LastUpdateDate, out lastTime))
            {
                 // TryParse reads the date in the current culture, the same culture
                 // DateTime.Now.ToString() used when IsUpdate stored it.
                 time = DateTime.Now - lastTime;
            }
            else
            {
                // A missing or unreadable last date also allows a check.
                return false;
            }

            // チェック期間が設定を超えていなければfalse
            if (Properties.Settings.Default.UpdateDateLimit < time.Days)
            {
                 // Only whole days count: with a limit of 7, seven days and some hours still
                 // waits, while eight days allows a check.
                 flag = false;
            }else
            {
                 flag = true;
            }
            return flag;
        }
    }
}
