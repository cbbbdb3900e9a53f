/*
 * Turns an EPUB file into a WritingBookData record and also provides sorting and logging helpers
 * for BookData. GetEPUBData opens the book through EpubFile and walks every EpubMetadataType. It
 * joins each field's values into one string and passes it to GetMetaData, which fills in the
 * record. It then calls CreateCoverImageData, which pulls the cover entry out of the EPUB's ZIP
 * container and has CreateCoverImage save a thumbnail sized by thumbBaseWidth and thumbBaseHeight.
 * The caller must set those two sizes and messageFlag on the BookData instance before importing,
 * because the cover steps read them. The nested comparers order BookData lists by title or author,
 * and DebugText appends timing lines to a log file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Web;

using Ionic.Zip;

namespace prireVan
{
    /// <summary>
    /// XML書き込み用のクラス
    /// </summary>
    public class WritingBookData
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 書籍のフルパス
        /// </summary>
        public string PATH { get; set; }
        /// <summary>
        /// タイトル
        /// </summary>
        public string TITLE { get; set; }
        /// <summary>
        /// タイトルの読み
        /// </summary>
        /// <remarks>EPUBから抽出できないので未対応</remarks>
        public string TITLEREADING { get; set; }
        /// <summary>
        /// 著者名
        /// </summary>
        public string AUTHOR { get; set; }
        /// <summary>
        /// 著者名の読み
        /// </summary>
        /// <remarks>EPUBから抽出できないので未対応</remarks>
        public string AUTHORREADING { get; set; }
        /// <summary>
        /// カバーイメージのパス
        /// </summary>
        public string COVERIMAGE { get; set; }
        /// <summary>
        /// 発刊日
        /// </summary>
        public DateTime PUBLICATIONDATES { get; set; }
        /// <summary>
        /// 出版社
        /// </summary>
        public string PUBLISHER { get; set; }
        /// <summary>
        /// 出版社の読み
        /// </summary>
        public string PUBLISHERREADING { get; set; }
        /// <summary>
        /// ISBN
        /// </summary>
        public string IDENTIFIER { get; set; }
        /// <summary>
        /// 読者フィールド
        /// </summary>
        /// <remarks>EPUBから抽出できないので未対応</remarks>
        public string READERFIELD { get; set; }
    }

    /// <summary>
    /// BookDataクラス
    /// </summary>
    /// <remarks>
    /// EPUBから必要な情報を取得するクラス。
    /// libepubで取得しています。
    /// </remarks>
    public class BookData
    {
        //XML読み込み用
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// カバーイメージに格納されている文字列
        /// </summary>
        public string COVERIMAGE { get; set; }
        /// <summary>
        /// 著者名
        /// </summary>
        public string AUTHOR { get; set; }
        /// <summary>
        /// タイトル
        /// </summary>
        public string TITLE { get; set; }
        /// <summary>
        /// 発刊日
        /// </summary>
        public DateTime PUBLICATIONDATES { get; set; }
        /// <summary>
        /// 出版社
        /// </summary>
        public string PUBLISHER { get; set; }
        /// <summary>
        /// サムネイルのbaseの横幅
        /// </summary>
        public int thumbBaseWidth { get; set; }
        /// <summary>
        /// サムネイルのbaseの高さ
        /// </summary>
        public int thumbBaseHeight { get; set; }
        /// <summary>
        /// ダイアログの表示フラグ
        /// </summary>
        public int messageFlag { get; set; }

        /// <summary>
        /// EPUBから書き込み用データを取得
        /// </summary>
        /// <param name="fileName">EPUBファイル名</param>
        /// <returns>書き込み用データクラス</returns>
        public WritingBookData GetEPUBData(string fileName)
        {
            // The record is created before the try, so the caller always gets an object back; if
            // opening fails it holds only the fields set before the exception, and a file libepub
            // cannot open comes back with every field unset.
            WritingBookData wBookData = new WritingBookData();

            try
            {
                // The EpubFile constructor throws ArgumentException when libepub cannot open the
                // file, which sends control straight to the catch below.
                using (EpubFile epub = new EpubFile(fileName))
                {
                    // The path is stored as given, so a lookup by path must use the same spelling
                    // and case to match.
                    wBookData.PATH = fileName;
                    string xmlFileName = Properties.Settings.Default.XMLPATH;
                    // A fresh GUID is made on every import, so importing the same file twice gives
                    // two IDs; it must be set before the cover step at the end, which builds the
                    // thumbnail file name from it.
                    wBookData.ID = Guid.NewGuid().ToString();

                    // Enum.GetValues yields the members in ascending numeric order, so Id is
                    // handled first and Meta last; every type costs one native call, even the
                    // types GetMetaData ignores.
                    foreach (EpubMetadataType type in Enum.GetValues(typeof(EpubMetadataType)))
                    {
                        // A new builder per type keeps one field's values from leaking into the
                        // next.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        //EPUBにメタ情報が複数あるとき
                        foreach (string key in epub.GetMetaData(type))
                        {
                            string strText = string.Empty;
                            // Only the text after the first colon is kept, for example "x:A:B"
                            // gives "A:B"; with no colon IndexOf returns -1, the index becomes 0
                            // and the whole string is kept.
                            int index = key.IndexOf(":") + 1;

                            //メタ情報は「：」から後ろの文字
                            strText = key.Substring(index);

                            // The first non-empty value is always taken, and later values are
                            // added only for Creator, joined by commas, so creators "a:Alice" and
                            // "b:Bob" give "Alice,Bob", while a second title is dropped; a first
                            // value that trims to empty leaves the builder empty, so the next
                            // value counts as the first.
                            if (!string.IsNullOrEmpty(sb.ToString()))
                            {
                                if(type==EpubMetadataType.Creator)
                                {
                                    sb.Append(",");
                                    sb.Append(strText.Trim());
                                }
                            }
                            else
                            {
                                sb.Append(strText.Trim());    
                            }
                        }
                        
                        // GetMetaData hands back the same instance it receives, so this assignment
                        // keeps the same record.
                        wBookData = GetMetaData(wBookData, type, sb.ToString());
                    }

                    // Runs after the metadata loop, so it replaces whatever the Meta case stored
                    // in COVERIMAGE; it opens the file a second time while this EpubFile is still
                    // open.
                    wBookData.COVERIMAGE = CreateCoverImageData(wBookData, fileName);
                }
            }
            catch
            {
                // Any exception in the block ends up here, and this dialog is shown whatever
                // messageFlag holds.
                string message = string.Format(Properties.Resources.NotEPUBOpen, fileName);

                MessageBox.Show(message,Properties.Resources.Error,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            
            return wBookData;
        }

        #region カバー画像作成メソッド
        /// <summary>
        /// EPUBファイルからカバー画像を取得
        /// </summary>
        /// <param name="fileName">EPUBファイルのパス</param>
        /// <returns>カバー画像のパス</returns>
        private string CreateCoverImageData(WritingBookData wBookData, string fileName)
        {
            // Starts null; a failure anywhere in the try leaves it empty through the catch.
            string destFileName = null;
            // Created outside the try so the finally block can close it on every path.
            MemoryStream ms = new MemoryStream();
            try
            {
                using (EpubFile epub = new EpubFile(fileName))
                {
                    //カバーイメージのパスを作る
                    System.Text.StringBuilder sbCoverImagePath = new System.Text.StringBuilder();

                    // The cover href is URL-decoded before taking its file name, so
                    // "images/cover%20art.jpg" gives "cover art.jpg"; when libepub reports no
                    // cover, GetCoverImage returns null, UrlDecode and GetFileName pass the null
                    // through, and the check below returns an empty string.
                    destFileName = Path.GetFileName(HttpUtility.UrlDecode(epub.GetCoverImage()));
                    // The ZIP entry name is the OPF path followed directly by the decoded cover
                    // href, with no separator added between them.
                    sbCoverImagePath.Append(epub.GetOpfPath());
                    sbCoverImagePath.Append(HttpUtility.UrlDecode(epub.GetCoverImage()));
                    //エントリ名を基準に、カバー画像データをメモリに出力
                    if (string.IsNullOrEmpty(destFileName)) return string.Empty;
                    // COVERIMAGE is a relative folder name, so it is resolved against the
                    // process's current directory and created on first use.
                    if (!Directory.Exists(Common.FilePath.COVERIMAGE))
                        Directory.CreateDirectory(Common.FilePath.COVERIMAGE);

                    // DotNetZip decodes entry names with the given Shift_JIS encoding, so the key
                    // built above must match names as decoded that way.
                    using (ZipFile zip = ZipFile.Read(fileName, new ReadOptions { Encoding = Encoding.GetEncoding("Shift_JIS") }))
                    {
                        // The indexer yields null for a name that is not in the archive; Extract
                        // then throws, and control goes to the catch below.
                        ZipEntry entry = zip[sbCoverImagePath.ToString()];
                        entry.Extract(ms);
                        // Rewinds the buffer after extraction so Image.FromStream reads from the
                        // first byte.
                        ms.Position = 0;
                    }

                    // Data that is not a readable image makes FromStream throw, which is handled
                    // by the catch below.
                    using (Image coverImage = Image.FromStream(ms))
                    {
                        // The thumbnail name is the ID with hyphens removed plus the cover's
                        // extension, so ID "1a2b-3c" and "cover.jpg" give "1a2b3c.jpg".
                        string thumbnailFileName = string.Format("{0}{1}", wBookData.ID.Replace("-", ""), Path.GetExtension(destFileName));
                        string newFileName = Path.Combine(Common.FilePath.COVERIMAGE, thumbnailFileName);
                        // destFileName takes the ID-based name only when the thumbnail was saved,
                        // and is emptied otherwise, as no file stands under the EPUB's own name.
                        if (CreateCoverImage(newFileName, fileName, coverImage))
                            destFileName = thumbnailFileName;
                        else
                            destFileName = string.Empty;

                    }
                }
            }
            catch
            {
                // No thumbnail was made, so no cover name is returned. The error dialog appears
                // only when messageFlag equals 1 (ErrorMessageFlag.MESSAGE); any other value fails
                // silently.
                destFileName = string.Empty;
                if (messageFlag == Common.ErrorMessageFlag.MESSAGE)
                {
                    string message = string.Format(Properties.Resources.NotCreateImage, fileName);
                    MessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // The in-memory copy of the cover is released on success, on early return and on
                // failure alike.
                ms.Close();
            }


            // The value returned is a bare file name; the thumbnail itself sits in the CoverImage
            // folder.
            return destFileName;
        }

        /// <summary>
        /// カバー画像作成
        /// </summary>
        /// <param name="newFileName">コピー先ファイル名</param>
        /// <param name="EPUBFileName">コピー元ファイル名</param>
        /// <returns>成否(true=作成成功 false=作成失敗)</returns>
        private bool CreateCoverImage(string newFileName, string EPUBFileName, Image image)
        {
            // Stays true unless any step below throws.
            bool blnResult = true;
            try
            {
                //リサイズするサイズを指定
                float resizeCoverWidth = (float)thumbBaseWidth / image.Width;
                // Each factor is the base size divided by the source size; a zero base size gives
                // a factor of 0, a 0-pixel Bitmap, an exception and a false result.
                float resizeCoverHeight = (float)thumbBaseHeight / image.Height;

                // Multiplying back by the source size recovers the base size, for example base
                // width 120 and a 600-pixel cover give 120/600 = 0.2 and 600 × 0.2 = 120; rounding
                // removes float error such as 119.99999, so the thumbnail comes out at
                // thumbBaseWidth by thumbBaseHeight whatever the cover's aspect ratio.
                resizeCoverWidth = ToHalfAdjust(image.Width * resizeCoverWidth, 0);
                resizeCoverHeight = ToHalfAdjust(image.Height * resizeCoverHeight, 0);

                //新しいBitmapオブジェクトを作成; the using block disposes it, also when Save throws
                using (Bitmap canvas = new Bitmap(image, (int)resizeCoverWidth, (int)resizeCoverHeight))
                {
                    //新しいファイルに保存する
                    canvas.Save(newFileName);
                }
            }
            catch
            {
                // The same messageFlag rule applies here as in CreateCoverImageData.
                if (messageFlag == Common.ErrorMessageFlag.MESSAGE)
                {
                    string message = string.Format(Properties.Resources.NotCreateImage, EPUBFileName);
                    MessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // False tells the caller to keep the name it already had instead of the ID-based
                // one.
                blnResult = false;
            }

            return blnResult;


        }

        /// <summary>
        /// 指定の小数位にて四捨五入
        /// </summary>
        /// <param name="dValue">対象数値</param>
        /// <param name="iDigits">指定小数位</param>
        /// <returns>指定小数位で四捨五入した数値</returns>
        public static float ToHalfAdjust(float dValue, int iDigits)
        {
            // The scale factor is 10 to the power of iDigits, so 0 digits gives 1 and 2 digits
            // gives 100.
            float dCoef = (float)System.Math.Pow(10, iDigits);

            // Rounds half away from zero: 2.5 gives Floor(3.0) = 3, -2.5 gives Ceiling(-3.0) = -3,
            // and 1.25 with one digit gives Floor(13.0)/10 = 1.3; zero takes the second branch and
            // stays 0.
            return dValue > 0 ? (float)System.Math.Floor(dValue * dCoef + 0.5) / dCoef : (float)System.Math.Ceiling(dValue * dCoef - 0.5) / dCoef;
        }
        #endregion 

        #region EPUBから本の情報を取得するメソッド
        /// <summary>
        /// メタ情報を取得して、BookDataクラスに格納
        /// </summary>
        /// <param name="bookData">書籍データ</param>
        /// <param name="type">メタ情報のターゲット</param>
        /// <param name="strInnerText">メタ情報の値</param>
        /// <returns>格納後の書籍データ</returns>
        private WritingBookData GetMetaData(WritingBookData bookData, EpubMetadataType type, string strInnerText)
        {
            

            // Types without a case here, such as Contrib, Subject, Description or Lang, leave the
            // record unchanged.
            switch (type)
            {
                // An empty title is replaced by the UnknownTitle resource text, so TITLE is never
                // empty after import.
                case EpubMetadataType.Title:
                    if(string.IsNullOrEmpty(strInnerText))
                    {
                        bookData.TITLE = Properties.Resources.UnknownTitle;
                    }
                    else
                    {
                        bookData.TITLE = strInnerText;
                    }

                    break;
                // strInnerText here may be a comma-joined list of every creator; an empty value
                // becomes the UnKnownAuthor resource text.
                case EpubMetadataType.Creator:
                    if(string.IsNullOrEmpty(strInnerText))
                    {
                        bookData.AUTHOR = Properties.Resources.UnKnownAuthor;
                    }
                    else
                    {
                        bookData.AUTHOR = strInnerText;
                    }

                    break;
                // Publisher gets no placeholder; an empty value is stored as is.
                case EpubMetadataType.Publisher:
                    bookData.PUBLISHER = strInnerText;
                    break;
                case EpubMetadataType.Date:
                    // When TryParse fails, it sets result to DateTime.MinValue, so an unparsable
                    // or empty date is stored as 0001-01-01.
                    DateTime result;
                    //DateTimeに変換できなければ、出版年を0001/01/01にして
                    if (DateTime.TryParse(strInnerText, out result))
                    {
                        // Parse uses the same current-culture rules as TryParse, so it yields the
                        // same value already held in result.
                        bookData.PUBLICATIONDATES = DateTime.Parse(strInnerText);
                    }
                    else
                    {
                        bookData.PUBLICATIONDATES = result;
                    }
                    break;
                // This value lands in COVERIMAGE only until GetEPUBData replaces it with the
                // thumbnail name.
                case EpubMetadataType.Meta:
                    bookData.COVERIMAGE = strInnerText;
                    break;
                // Every ")" is removed wherever it appears, so "abc)" becomes "abc", while "(" is
                // kept.
                case EpubMetadataType.Id:
                    //ISBN情報に「)」が含まれているため
                    strInnerText = strInnerText.Replace(")", string.Empty);
                    bookData.IDENTIFIER=strInnerText;
                    break;
            }

            // Returns the same instance it was given, changed in place.
            return bookData;
        }
        #endregion

        #region ソート用比較クラス
        /// <summary>
        /// 著者名の比較クラス
        /// </summary>
        public class ComparerAuthor : System.Collections.Generic.IComparer<BookData>
        {
            /// <summary>
            /// Sorts by author, and by title only when the authors are identical; string.Compare
            /// uses the current culture, and null sorts before any string.
            /// </summary>
            public int Compare(BookData x, BookData y)
            {
                string author1 = x.AUTHOR;
                string author2 = y.AUTHOR;
                string title1 = x.TITLE;
                string title2 = y.TITLE;

                // == is an exact ordinal match, so the title tiebreak applies only to authors that
                // are identical character for character.
                if (author1 == author2)
                {
                    return string.Compare(title1, title2);
                }
                else
                {
                    return string.Compare(author1, author2);
                }


            }
        }

        /// <summary>
        /// 著者名の比較クラス(昇順)
        /// </summary>
        public class ComparerAuthorASC : System.Collections.Generic.IComparer<BookData>
        {
            /// <summary>
            /// Sorts on author alone; List.Sort is unstable, so books by the same author keep no
            /// set order among themselves.
            /// </summary>
            public int Compare(BookData x, BookData y)
            {
                string creator1 = x.AUTHOR;
                string creator2 = y.AUTHOR;
                return string.Compare(creator1, creator2);
            }
        }

        /// <summary>
        /// 著者名の比較クラス(降順)
        /// </summary>
        public class ComparerAuthorDESC : System.Collections.Generic.IComparer<BookData>
        {
            public int Compare(BookData x, BookData y)
            {
                string creator1 = x.AUTHOR;
                string creator2 = y.AUTHOR;
                // Swapping the arguments reverses the ascending order.
                return string.Compare(creator2, creator1);
            }
        }

        /// <summary>
        /// タイトルの比較クラス
        /// </summary>
        public class ComparerTitle : System.Collections.Generic.IComparer<BookData>
        {
            /// <summary>
            /// The mirror of ComparerAuthor: sorts by title, and by author only when the titles are
            /// identical.
            /// </summary>
            public int Compare(BookData x, BookData y)
            {
                string title1 = x.TITLE;
                string title2 = y.TITLE;
                string author1 = x.AUTHOR;
                string author2 = y.AUTHOR;

                if (title1 == title2)
                {
                    return string.Compare(author1, author2);
                }
                else
                {
                    return string.Compare(title1, title2);
                }


            }
        }

        /// <summary>
        /// タイトルの比較クラス(昇順)
        /// </summary>
        public class ComparerTitleASC : System.Collections.Generic.IComparer<BookData>
        {
            /// <summary>
            /// Sorts on title alone, so books with equal titles keep no set order among themselves.
            /// </summary>
            public int Compare(BookData x, BookData y)
            {
                string title1 = x.TITLE;
                string title2 = y.TITLE;
                return string.Compare(title1, title2);
            }
        }

        /// <summary>
        /// タイトルの比較クラス(降順)
        /// </summary>
        public class ComparerTitleDESC : System.Collections.Generic.IComparer<BookData>
        {
            public int Compare(BookData x, BookData y)
            {
                string title1 = x.TITLE;
                string title2 = y.TITLE;
                // Swapping the arguments reverses the ascending order.
                return string.Compare(title2, title1);
            }
        }
        #endregion

        #region デバッグテキスト出力
        /// <summary>
        /// デバッグテキスト出力メソッド
        /// </summary>
        /// <param name="methods">指定メソッド名</param>
        /// <param name="executionTime">指定メソッドの実行時間</param>
        public void DebugText(string methods,string executionTime)
        {
            // A line holds the current time, a full-width space, the method name, a colon and the
            // time text.
            string strLog = string.Format("{0}　{1}: {2}", DateTime.Now, methods, executionTime);

            // The log folder is placed beside the entry executable, not in the current directory.
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            string filePath = Path.Combine(Path.GetDirectoryName(asm.Location), "DebugLog", "Log.txt");
            string dirPath = Path.Combine(Path.GetDirectoryName(asm.Location), "DebugLog");

            // Both branches write the same line; the else branch first creates the missing folder.
            if (Directory.Exists(dirPath))
            {
                // The second argument true opens the file in append mode, so earlier lines are
                // kept, and text is written in Shift_JIS.
                StreamWriter sw = new StreamWriter(filePath, true, Encoding.GetEncoding("shift_jis"));
                sw.WriteLine(strLog);
                sw.Close();
            }
            else
            {
                Directory.CreateDirectory(dirPath);
                StreamWriter sw = new System.IO.StreamWriter(filePath, true, Encoding.GetEncoding("shift_jis"));
                sw.WriteLine(strLog);
                sw.Close();
            }
       }
        #endregion

    }
}
