/*
 * Holds the shared constants of the bookshelf. These cover the element names of a book's stored
 * fields, the column positions and header texts of the recent-items list, sort kind and sort
 * direction codes, and folder names. They also cover layout limits, button and update-check
 * states, the message flag read by BookData, and Win32 window-sizing codes. BookDataFieldName uses
 * the same strings as XMLNodeName. SortKind.TITLE and SortFlag.ASC are both 0, which matches the
 * default of the SelectedSortKind setting.
 */
namespace prireVan
{
    /// <summary>
    /// 書籍データのフィールド名
    /// </summary>
    public static class BookDataFieldName
    {
        /// <summary>BOOKData IDフィールド名</summary>
        public const string BOOKDATA_ID = "id";
        /// <summary>BOOKData パスフィールド名</summary>
        public const string BOOKDATA_PATH = "path";
        /// <summary>表示用タイトルフィールド名</summary>
        public const string BOOKDATA_TITLE = "title";
        /// <summary>表示用タイトルの読みフィールド名</summary>
        public const string BOOKDATA_TITLEREADING = "titlereading";
        /// <summary>表示用著者名フィールド名</summary>
        public const string BOOKDATA_AUTHOR = "author";
        /// <summary>表示用著者名の読みフィールド名</summary>
        public const string BOOKDATA_AUTHORREADING = "authorreading"; 
        /// <summary>表示用書影のパスフィールド名</summary>
        public const string BOOKDATA_COVERIMAGEPATH = "coverimagepath";
        /// <summary>表示用発刊日フィールド名</summary>
        public const string BOOKDATA_PUBLICATIONDATAS = "publicationdates";
        /// <summary>表示用出版社フィールド名</summary>
        public const string BOOKDATA_PUBLISHER = "publisher";
        /// <summary>表示用出版社の読みフィールド名</summary>
        public const string BOOKDATA_PUBLISHERREADING = "publisherreading";
        /// <summary>表示用読者フィールド名</summary>
        public const string BOOKDATA_READERFIELD = "readerfield";
    }
}

namespace prireVan.Common
{
    /// <summary>
    /// 最近使ったアイテムの列インデックス
    /// </summary>
    public static class ColumnIndex
    {
        /// <summary>表示用タイトル列のインデックス</summary>
        public const int TITLE = 0;
        /// <summary>表示用著者名列のインデックス</summary>
        public const int AUTHOR = 1;
        /// <summary>表示用出版社列のインデックス</summary>
        public const int PUBLISHER = 2;
        /// <summary>表示用発刊日列のインデックス</summary>
        public const int PUBLICATIONDATES = 3;
        /// <summary>表示用ID列のインデックス</summary>
        public const int ID = 4;
        /// <summary>表示用パス列のインデックス</summary>
        public const int PATH = 5;
        /// <summary>表示用書影のパス列のインデックス</summary>
        public const int COVERIMAGEPATH = 6;
        /// <summary>表示用読者フィールド列のインデックス</summary>
        public const int READERFIELD = 7;
    }

    /// <summary>
    /// 最近使ったアイテムの列名
    /// </summary>
    public static class ColumnName
    {
        /// <summary>
        /// Header texts for the first four columns, in the same order as ColumnIndex 0 to 3.
        /// </summary>
        public const string TITLE = "タイトル";
        public const string AUTHOR = "著者名";
        public const string PUBLISHER = "出版社";
        public const string PUBLICATIONDATES = "発刊日";
    }

    /// <summary>
    /// 並び替え基準
    /// </summary>
    public static class SortKind
    {
        /// <summary>タイトル</summary>
        public const int TITLE = 0;
        /// <summary>著者名</summary>
        public const int AUTHER = 1;
    }

    /// <summary>
    /// 並び替え順
    /// </summary>
    public static class SortFlag
    {
        /// <summary>ASC順</summary>
        public const int ASC = 0;
        /// <summary>DESC順</summary>
        public const int DESC = 1;
    }

    /// <summary>
    /// COVERIMAGE is the relative folder that BookData.CreateCoverImageData creates when missing
    /// and fills with thumbnails named from the book ID without hyphens.
    /// </summary>
    public static class FilePath
    {
        /// <summary>カバー画像フォルダ名</summary>
        public const string COVERIMAGE = "CoverImage";
        /// <summary>サンプルフォルダ名</summary>
        public const string SAMPLE = "sample";
    }

    /// <summary>
    /// フォント周りの定数
    /// </summary>
    public static class Font
    {
        /// <summary>
        /// 著者の下マージン
        /// </summary>
        public const int AUTHORBOTTOM = 10;
    }

    /// <summary>
    /// 物理的な限界を表します。
    /// </summary>
    public static class Limit
    {
        /// <summary>
        /// MINCOLS and MINROWS equal the defaults of the ColsCount and RowsCount settings, 4 and 2.
        /// </summary>
        public const int MINCOLS = 4;
        public const int MINROWS = 2;
        /// <summary>
        /// 本棚のマージンを含んだ横幅
        /// </summary>
        public const int OUTLINEWIDTH = 16;
        public const int OUTLINEHEIGHT = 37;

        /// <summary>
        /// タイトルの限界文字数
        /// </summary>
        public const int MAXTITLELENGTH = 15;
        /// <summary>著者列の最大文字列長</summary>
        public const int MAXAUTHORLENGTH = 7;

        /// <summary>本が未選択のインデックス</summary>
        public const int NOSELECTED = -1;

    }

    /// <summary>
    /// メソッドで実行するアプリケーションのインデックス
    /// </summary>
    public static class StartFile
    {
        /// <summary>選択ファイルのインデックス</summary>
        public const int SELECTEDFILEINDEX = 1;
    }

    /// <summary>
    /// ボタンの状態
    /// </summary>
    public static class ButtonStatus
    {
        /// <summary>押されていない</summary>
        public const int NoPress = 0;
        /// <summary>押されている</summary>
        public const int Press = 1;
    }



    /// <summary>
    /// 高さの不足
    /// </summary>
    public static class ThumbnailList
    {
        public const int LACKHEIGHT = 16;
    }

    /// <summary>
    /// Targets of the update check; neither address holds more than a plain string, and nothing
    /// here fetches them.
    /// </summary>
    public static class UpdateURL
    {
        public const string VERSION = "http://reader.example/download/version.txt";
        public const string DOWNLOAD = "http://reader.example/test";
    }

    /// <summary>
    /// DISPLAY is 0, the default of the UpdateCheck user setting, so update notices are shown
    /// unless that setting is changed to 1.
    /// </summary>
    public static class UpdateCheck
    {
        /// <summary>
        /// アップデートの表示あり
        /// </summary>
        public const int DISPLAY = 0;
        /// <summary>
        /// アップデートの表示なし
        /// </summary>
        public const int NODISPLAY = 1;
    }

    /// <summary>
    /// BookData.messageFlag is compared with 1, MESSAGE, so any other value, including NOMESSAGE,
    /// hides the cover-image error dialogs, while the dialog for a book that cannot be opened still
    /// appears.
    /// </summary>
    public static class ErrorMessageFlag
    {
        /// <summary>
        /// メッセージの非表示
        /// </summary>
        public const int NOMESSAGE=0;

        /// <summary>
        /// メッセージを表示
        /// </summary>
        public const int MESSAGE=1;


    }

    /// <summary>
    /// Standard Win32 values: WM_SIZE and WM_SIZING are window message IDs, and the WMSZ codes are
    /// what Windows passes in wParam of WM_SIZING to say which edge or corner is being dragged.
    /// </summary>
    public static class WinMessage
    {
        //端っこの動きを定義
        public const int WM_SIZE = 0x0005;
        public const int WM_SIZING = 0x0214;
        /// <summary>
        /// The codes run from 1 to 8, covering the four edges and then the four corners.
        /// </summary>
        public const int WMSZ_LEFT = 1;
        public const int WMSZ_RIGHT = 2;
        public const int WMSZ_TOP = 3;
        public const int WMSZ_TOPLEFT = 4;
        public const int WMSZ_TOPRIGHT = 5;
        public const int WMSZ_BOTTOM = 6;
        public const int WMSZ_BOTTOMLEFT = 7;
        public const int WMSZ_BOTTOMRIGHT = 8;
    }
}
