/*
 * Names and positions for the XML book data file. The root is bookshelf, and it holds book
 * elements whose children are named by XMLNodeName. XMLNodeIndex gives each child's position
 * inside a book element, so reading by index assumes the children appear in exactly that order, id
 * first and readerfield last. The xmlNode templates are XPath strings filled in with
 * string.Format. The author and title searches fold uppercase Latin letters to lowercase and
 * full-width digits to ASCII digits before testing contains. A search term must therefore already
 * be in that folded form, lowercase with half-width digits, to match.
 */
namespace prireVan
{
    /// <summary>
    /// XMLファイルの読み込みインデックス
    /// </summary>
    public static class XMLNodeIndex
    {
        /// <summary>XMLノードインデックス(ID)</summary>
        public const int ID = 0;
        /// <summary>XMLノードインデックス(パス)</summary>
        public const int PATH = 1;
        /// <summary>XMLノードインデックス(タイトル)</summary>
        public const int TITLE = 2;
        /// <summary>XMLノードインデックス(タイトルの読み)</summary>
        public const int TITLEREADING = 3;
        /// <summary>XMLノードインデックス(著者名)</summary>
        public const int AUTHOR = 4;
        /// <summary>XMLノードインデックス(著者名の読み)</summary>
        public const int AUTHORREADING = 5;
        /// <summary>XMLノードインデックス(画像のパス)</summary>
        public const int COVERIMAGEPATH = 6;
        /// <summary>XMLノードインデックス(発刊日)</summary>
        public const int PUBLICATIONDATES = 7;
        /// <summary>XMLノードインデックス(出版社)</summary>
        public const int PUBLISHER = 8;
        /// <summary>XMLノードインデックス(出版社の読み)</summary>
        public const int PUBLISHERREADING = 9;
        /// <summary>XMLノードインデックス(リーダーフィールド)</summary>
        public const int READERFIELD = 10;
    }

    /// <summary>
    /// XMLの要素
    /// </summary>
    public static class XMLNodeName
    {
        /// <summary>XML書籍名</summary>
        public const string BOOK = "book";
        /// <summary>XMLの書籍IDの要素</summary>
        public const string ID = "id";
        /// <summary>XMLの書籍パスの要素</summary>
        public const string PATH = "path";
        /// <summary>XMLの書籍タイトルの要素</summary>
        public const string TITLE = "title";
        /// <summary>XMLの書籍タイトルの読みの要素</summary>
        public const string TITLEREADING = "titlereading";
        /// <summary>XMLの書籍著者名の要素</summary>
        public const string AUTHOR = "author";
        /// <summary>XMLの書籍著者名の読みの要素</summary>
        public const string AUTHORREADING = "authorreading";
        /// <summary>XMLの書籍画像のパスの要素</summary>
        public const string COVERIMAGEPATH = "coverimagepath";
        /// <summary>XMLの書籍発刊日の要素</summary>
        public const string PUBLICATIONDATES = "publicationdates";
        /// <summary>XMLの書籍発刊社の要素</summary>
        public const string PUBLISHER = "publisher";
        /// <summary>XMLの書籍発刊社の読みの要素</summary>
        public const string PUBLISHERREADING = "publisherreading";
        /// <summary>XMLの書籍ISBNの要素</summary>
        public const string IDENTIFIER = "identifier";
        /// <summary>XMLの書籍読者フィールドの要素</summary>
        public const string READERFIELD = "readerfield";
    }
}

namespace prireVan.Common
{
    /// <summary>
    /// XML用の定数
    /// </summary>
    public static class xmlNode
    {
        /// <summary>
        /// すべての書籍情報を選択
        /// </summary>
        public const string XMLSELECTNODE = "/bookshelf/book";

        /// <summary>
        /// 著者簿を検索条件にXMLを検索
        /// </summary>
        public const string XMLAUTHORNODE = "//book[contains(translate(author, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ０１２３４５６７８９', 'abcdefghijklmnopqrstuvwxyz0123456789'), '{0}')]";

        /// <summary>
        /// タイトルを検索条件にXMLを検索
        /// </summary>
        public const string XMLTITLENODE = "//book[contains(translate(title, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ０１２３４５６７８９', 'abcdefghijklmnopqrstuvwxyz0123456789'), '{0}')]";

        /// <summary>
        /// IDを検索条件にXMLを検索
        /// </summary>
        public const string XMLIDNODE = "//book[id='{0}']";

        /// <summary>
        /// パスを検索条件にXMLを検索
        /// </summary>
        public const string XMLPATHNODE = "//book[path='{0}']";

        /// <summary>
        /// A generic lookup with two placeholders, the child element name and its value, so
        /// formatting with "author" and "X" gives //book[author='X'].
        /// </summary>
        public const string XMLSEARCHITEM = "//book[{0}='{1}']";
    }
}
