/*
 * Reads, searches, appends and removes book entries in the XML catalogue whose path comes from the
 * application settings. Every method loads the whole file into an XmlDocument, queries it with
 * XPath, and writes the whole document back when it changes anything. The readers pick a book's
 * children by position, so they depend on the order XMLWriter uses: id, path, title, titlereading,
 * author, authorreading, coverimagepath, publicationdates, publisher, publisherreading,
 * identifier, readerfield. Search strings pass through FullWidthToHalfWidth and XPathLiteral
 * before they go into a query. Most failures are shown in a message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace prireVan
{
	/// <summary>
	/// class XMLConnector
	/// </summary>
	public class XMLConnector
	{
		/// <summary>
		/// XMLデータ取得メソッド
		/// </summary>
		public WritingBookData[] XMLReader(string searchItem, int sortKind)
		{
			// The result stays empty when the file is missing or unreadable. Entries added before
			// a failure are still returned after the error message.
			List<WritingBookData> obj = new List<WritingBookData>();
			
			try
			{
				//XMLファイル名取得
				string xmlFile = Properties.Settings.Default.XMLPATH;
				
				//保存ファイル有無確認
				if (!File.Exists(xmlFile))
				{
					// A missing catalogue is created as an empty file, and the search returns no
					// entries.
					if (!this.CreateDataFile())
					{
						MessageBox.Show(Properties.Resources.NotCreateDataFile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					return obj.ToArray();
				}
				
				string strXpath;
				
				//XMLファイル読込み
				XmlDocument objXML = new XmlDocument();
				objXML.Load(xmlFile);
				// With no search string, every book under the bookshelf root is returned.
				XmlNodeList objXMLList = objXML.SelectNodes("/bookshelf/book");
				
				//指定文字列取得
				searchItem = FullWidthToHalfWidth(searchItem);
				
				//指定文字列の指定がある場合と、指定文字を含む場合のXPathを作成
				if (!(string.IsNullOrEmpty(searchItem)))
				{
					// sortKind chooses the searched field: 1 for author, 0 for title. Any other
					// value leaves the full list in place.
					if (sortKind == Common.SortKind.AUTHER)
					{
						// sortKind = 1 の場合　author（著者名）ソート
						strXpath = "//book[contains(translate(author, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ０１２３４５６７８９', 'abcdefghijklmnopqrstuvwxyz0123456789'), " + XPathLiteral(searchItem.ToLower()) + ")]";
						// translate lowercases ASCII capitals and maps full-width digits to ASCII
						// in the stored field, and the search string is lowercased as well, so the
						// match ignores case. For example, "ABC" finds a title "xABCx".
						objXMLList = objXML.SelectNodes(strXpath);
					}
					else if (sortKind == Common.SortKind.TITLE)
					{
						// sortKind = 0 の場合 title（タイトル）ソート
						strXpath = "//book[contains(translate(title, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ０１２３４５６７８９', 'abcdefghijklmnopqrstuvwxyz0123456789'), " + XPathLiteral(searchItem.ToLower()) + ")]";
						objXMLList = objXML.SelectNodes(strXpath);
					}
				}
				
				// XMLの格納されている件数分、オブジェクトへ格納
				WritingBookData bookData;
				foreach (XmlNode objXMLNode in objXMLList)
				{
					bookData = new WritingBookData();
					// Children are read by index, so a book with fewer than eleven children throws
					// here and the whole read ends in the catch.
					bookData.ID = objXMLNode.ChildNodes[XMLNodeIndex.ID].InnerText;
					bookData.PATH = objXMLNode.ChildNodes[XMLNodeIndex.PATH].InnerText;
					bookData.TITLE = objXMLNode.ChildNodes[XMLNodeIndex.TITLE].InnerText;
					bookData.TITLEREADING = objXMLNode.ChildNodes[XMLNodeIndex.TITLEREADING].InnerText;
					bookData.AUTHOR = objXMLNode.ChildNodes[XMLNodeIndex.AUTHOR].InnerText;
					bookData.AUTHORREADING = objXMLNode.ChildNodes[XMLNodeIndex.AUTHORREADING].InnerText;
					bookData.COVERIMAGE = objXMLNode.ChildNodes[XMLNodeIndex.COVERIMAGEPATH].InnerText;
					// The text must parse with DateTime.Parse under the current culture. XMLWriter
					// stores it with the default ToString, so both sides use the same culture
					// format.
					bookData.PUBLICATIONDATES = DateTime.Parse(objXMLNode.ChildNodes[XMLNodeIndex.PUBLICATIONDATES].InnerText);
					bookData.PUBLISHER = objXMLNode.ChildNodes[XMLNodeIndex.PUBLISHER].InnerText;
					bookData.PUBLISHERREADING = objXMLNode.ChildNodes[XMLNodeIndex.PUBLISHERREADING].InnerText;
					bookData.READERFIELD = objXMLNode.ChildNodes[XMLNodeIndex.READERFIELD].InnerText;
					obj.Add(bookData);
				}
			}
			catch
			{
				MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			//バインディングしたリストを返す
			return obj.ToArray();
		}
		
		/// <summary>
		/// XMLデータ書込みメソッド
		/// </summary>
		public void XMLWriter(WritingBookData bookData)
		{
			//XMLファイル名取得
			string filePath = Properties.Settings.Default.XMLPATH;
			
			try
			{
				// An empty path skips file creation and lets Load fail into the catch.
				if (!(string.IsNullOrEmpty(filePath)) && !(File.Exists(filePath)))
				{
					if (!this.CreateDataFile())
					{
						MessageBox.Show(Properties.Resources.NotCreateDataFile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				
				//XMLファイルの読み込み
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(filePath);
				
				//ルート要素
				XmlElement xmlRoot = xmlDoc.DocumentElement;
				
				//追加するBookの作成
				XmlElement xmlBook = xmlDoc.CreateElement("book");
				
				//idノード
				XmlElement xmlId = xmlDoc.CreateElement("id");
				// Elements are appended in this fixed order because every reader picks children by
				// position.
				XmlText xmlIdText = xmlDoc.CreateTextNode(bookData.ID);
				xmlId.AppendChild(xmlIdText);
				xmlBook.AppendChild(xmlId);
				
				//pathノード（保存場所）
				XmlElement xmlPath = xmlDoc.CreateElement("path");
				XmlText xmlPathText = xmlDoc.CreateTextNode(bookData.PATH);
				xmlPath.AppendChild(xmlPathText);
				xmlBook.AppendChild(xmlPath);
				
				//詳細情報　title・タイトル
				XmlElement xmlTitle = xmlDoc.CreateElement("title");
				XmlText xmlTitleText = xmlDoc.CreateTextNode(bookData.TITLE);
				xmlTitle.AppendChild(xmlTitleText);
				xmlBook.AppendChild(xmlTitle);
				
				//詳細情報　titlereading・タイトル
				XmlElement xmlTitleReading = xmlDoc.CreateElement("titlereading");
				XmlText xmlTitleReadingText = xmlDoc.CreateTextNode(bookData.TITLEREADING);
				xmlTitleReading.AppendChild(xmlTitleReadingText);
				xmlBook.AppendChild(xmlTitleReading);
				
				//詳細情報　author・著者
				XmlElement xmlAuthor = xmlDoc.CreateElement("author");
				XmlText xmlAuthorText = xmlDoc.CreateTextNode(bookData.AUTHOR);
				xmlAuthor.AppendChild(xmlAuthorText);
				xmlBook.AppendChild(xmlAuthor);
				
				//詳細情報　authorreading・著者
				XmlElement xmlAuthorReading = xmlDoc.CreateElement("authorreading");
				XmlText xmlAuthorReadingText = xmlDoc.CreateTextNode(bookData.AUTHORREADING);
				xmlAuthorReading.AppendChild(xmlAuthorReadingText);
				xmlBook.AppendChild(xmlAuthorReading);
				
				//画像のXMLへの記述
				XmlElement xmlCoverImage = xmlDoc.CreateElement("coverimagepath");
				XmlText xmlCoverImagePath = xmlDoc.CreateTextNode(bookData.COVERIMAGE);
				xmlCoverImage.AppendChild(xmlCoverImagePath);
				xmlBook.AppendChild(xmlCoverImage);
				
				//詳細情報　発行日
				XmlElement xmlPublicationDates = xmlDoc.CreateElement("publicationdates");
				// The date is stored in the current culture's default DateTime format, which
				// XMLReader and GetBookDataInfo parse back.
				XmlText xmlPublicationDatesText = xmlDoc.CreateTextNode(bookData.PUBLICATIONDATES.ToString());
				xmlPublicationDates.AppendChild(xmlPublicationDatesText);
				xmlBook.AppendChild(xmlPublicationDates);
				
				//詳細情報　出版社
				XmlElement xmlPublisher = xmlDoc.CreateElement("publisher");
				XmlText xmlPublisherText = xmlDoc.CreateTextNode(bookData.PUBLISHER);
				xmlPublisher.AppendChild(xmlPublisherText);
				xmlBook.AppendChild(xmlPublisher);
				
				//詳細情報　出版社
				XmlElement xmlPublisherReading = xmlDoc.CreateElement("publisherreading");
				XmlText xmlPublisherReadingText = xmlDoc.CreateTextNode(bookData.PUBLISHERREADING);
				xmlPublisherReading.AppendChild(xmlPublisherReadingText);
				xmlBook.AppendChild(xmlPublisherReading);
				
				//識別子
				XmlElement xmlIdentifier = xmlDoc.CreateElement("identifier");
				XmlText xmlIdentifierText = xmlDoc.CreateTextNode(bookData.IDENTIFIER);
				xmlIdentifier.AppendChild(xmlIdentifierText);
				xmlBook.AppendChild(xmlIdentifier);
				
				//分野
				XmlElement xmlReaderField = xmlDoc.CreateElement("readerfield");
				XmlText xmlReaderFieldText = xmlDoc.CreateTextNode(bookData.READERFIELD);
				xmlReaderField.AppendChild(xmlReaderFieldText);
				xmlBook.AppendChild(xmlReaderField);
				
				//Bookの追加
				xmlRoot.AppendChild(xmlBook);
				
				//BOM無しでXMLを書き込みする
				XmlWriterSettings settings = new XmlWriterSettings();
				// UTF8Encoding(false) writes no byte order mark. The using block flushes and
				// closes the file before the method returns.
				settings.Encoding = new UTF8Encoding(false);
				settings.Indent = true;
				using (XmlWriter writter = XmlWriter.Create(filePath, settings))
				{
					xmlDoc.Save(writter);
				}
			}
			catch
			{
				string strMessage = string.Format(Properties.Resources.NotWriteData, bookData.PATH);
				MessageBox.Show(strMessage, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// XMLデータ削除メソッド
		/// </summary>
		public void DeleteBookData(string selectID, string bookTitle)
		{
			string filePath = Properties.Settings.Default.XMLPATH;
			
			try
			{
				// Returns quietly when the catalogue file is absent, so a delete from a catalogue
				// that was never created does nothing.
				if (!(string.IsNullOrEmpty(filePath)) && !(File.Exists(filePath)))
				{
					return;
				}
				
				//XMLファイルの読み込み
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(filePath);
				
				//ルート要素
				XmlElement xmlRoot = xmlDoc.DocumentElement;
				
				//カバー画像のパスを取得
				string cPath = Path.Combine("CoverImage", this.GetBookData("id", selectID, "coverimagepath"));
				
				//削除対象のBookの取得
				// A copy of the list is walked, since removing a node ends a live enumeration.
				foreach (XmlNode xmlNode in xmlRoot.ChildNodes.Cast<XmlNode>().ToList())
				{
					string strId = xmlNode.ChildNodes[XMLNodeIndex.ID].InnerText;
					if (string.Equals(strId, selectID))
					{
						// Every book whose first child equals selectID is removed. The comparison
						// is ordinal and case-sensitive.
						xmlRoot.RemoveChild(xmlNode);
					}
				}
				xmlDoc.Save(filePath);
				
				//カバー画像の削除
				if (!string.IsNullOrEmpty(cPath))
				{
					// cPath is the stored cover file name under a CoverImage folder, relative to
					// the current working directory. The file is deleted only after the catalogue
					// has been saved without the entry.
					if (File.Exists(cPath))
					{
						File.Delete(cPath);
					}
				}
			}
			catch
			{
				string strMessage = string.Format(Properties.Resources.NotDelete, bookTitle);
				MessageBox.Show(strMessage, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// 書籍情報取得メソッド
		/// </summary>
		/// <param name="selectIndex">選択されているデータ</param>
		/// <returns>書籍情報の先頭Path</returns>
		public string GetStartPath(string selectIndex)
		{
			string strPath = null;
			try
			{
				// XPathLiteral quotes the id so that it is compared as a string against the id
				// element's text.
				string strXpath = string.Format("//book[id={0}]", XPathLiteral(selectIndex));
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Properties.Settings.Default.XMLPATH);
				
				XmlNodeList xNdList = xmlDoc.SelectNodes(strXpath);
				// If several books share the id, the path of the last one is returned. Null is
				// returned when none match or when reading fails.
				foreach (XmlNode xNd in xNdList)
				{
					strPath = xNd.ChildNodes[XMLNodeIndex.PATH].InnerText;
				}
			}
			catch
			{
				MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			return strPath;
		}
		
		/// <summary>
		/// ファイルパス存在確認メソッド
		/// </summary>
		public bool IsFilepath(string filePath)
		{	
			// The path is matched as given, case included.
			string strXpath = string.Format("//book[path={0}]", XPathLiteral(filePath));
			
			// XMLファイル存在確認: no catalogue yet means the path is not registered
			if (!(File.Exists(Properties.Settings.Default.XMLPATH)))
			{
				return false;
			}
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(Properties.Settings.Default.XMLPATH);
			
			XmlNodeList xNodeList = xmlDoc.SelectNodes(strXpath);
			
			// XMLへファイルパスが登録済みか確認
			foreach (XmlNode xNode in xNodeList)
			{
				// Any match returns true at once.
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// XMLデータ詳細取得メソッド
		/// </summary>
		/// <param name="selectID">書籍ID</param>
		public BookData GetBookDataInfo(string selectID)
		{
			BookData objBookData = new BookData();
			
			try
			{
				string strXpath = string.Format("//book[id={0}]", XPathLiteral(selectID));
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Properties.Settings.Default.XMLPATH);
				
				XmlNodeList xmlNodeList = xmlDoc.SelectNodes(strXpath);
				
				// When no book has the id, xmlNodeList[0] is null and this line throws. The
				// returned BookData then keeps the values it had on construction. Only id, title,
				// author, cover path, publisher and date are filled here.
				objBookData.ID = xmlNodeList[0].ChildNodes[XMLNodeIndex.ID].InnerText;
				objBookData.TITLE = xmlNodeList[0].ChildNodes[XMLNodeIndex.TITLE].InnerText;
				objBookData.AUTHOR = xmlNodeList[0].ChildNodes[XMLNodeIndex.AUTHOR].InnerText;
				objBookData.COVERIMAGE = xmlNodeList[0].ChildNodes[XMLNodeIndex.COVERIMAGEPATH].InnerText;
				objBookData.PUBLISHER = xmlNodeList[0].ChildNodes[XMLNodeIndex.PUBLISHER].InnerText;
				objBookData.PUBLICATIONDATES = DateTime.Parse(xmlNodeList[0].ChildNodes[XMLNodeIndex.PUBLICATIONDATES].InnerText);
			}
			catch
			{
				MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return objBookData;
		}
		
		/// <summary>
		/// XMLデータファイル作成メソッド
		/// </summary>
		public bool CreateDataFile()
		{
			// XMLファイルの取得
			string filePath = Properties.Settings.Default.XMLPATH;
			
			// 新規データファイル作成
			try
			{
				// データベースファイルの新規作成処理（XmlTextWriter）
				using (XmlTextWriter writer = new XmlTextWriter(filePath, null))
				{
					//インデントの設定.
					writer.Formatting = Formatting.Indented;
					// Writes the XML declaration and an empty root element named by the
					// XMLDataFile setting. XMLReader's unfiltered query reads /bookshelf/book, so
					// that listing sees entries only when the setting is bookshelf.
					writer.WriteStartDocument();
					//ルートノードを書き込む.
					writer.WriteStartElement(Properties.Settings.Default.XMLDataFile);
					writer.WriteEndElement();
					writer.WriteEndDocument();
					
				}
			}
			catch
			{
				// Any failure, such as an unwritable path, is reported as false for the caller to
				// handle.
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 全角文字列から半角文字列を配置換えするメソッド
		/// </summary>
		private string FullWidthToHalfWidth(string s)
		{
			// Runs of full-width digits, Latin letters, colon, hyphen-minus and the ideographic
			// space are narrowed. Other characters, such as kana, pass through unchanged.
			Regex re = new Regex("[０-９Ａ-Ｚａ-ｚ：－\u3000]+");

			//reの正規表現にマッチした文字列を
			//HalfWidthReplacerで置換する
			string result = re.Replace(s, new MatchEvaluator(HalfWidthReplacer));
			return result;

		}

		/// <summary>
		/// 文字列を全角→半角の文字列に置換するメソッド
		/// </summary>
		private string HalfWidthReplacer(Match m)
		{
			//マッチした文字列を半角に変換するには
			//m.Valueを半角に変換する
			return Strings.StrConv(m.Value, VbStrConv.Narrow, 0);

		}
		
		/// <summary>
		/// 文字列をXPathの文字列リテラルに変換するメソッド
		/// </summary>
		private static string XPathLiteral(string value)
		{
			// XPath 1.0 has no escapes inside string literals. A value is therefore wrapped in
			// single quotes, or in double quotes when it contains a single quote, and is split
			// with concat when it contains both. For example, it's "x" becomes concat('it', "'",
			// 's "x"'). A null value is treated as empty.
			if (value == null)
				value = string.Empty;
			if (value.IndexOf('\'') < 0)
				return "'" + value + "'";
			if (value.IndexOf('"') < 0)
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "', \"'\", '") + "')";
		}
		
		/// <summary>
		/// パスからIDを返すメソッド
		/// </summary>
		public string GetID(string fileName)
		{	
			string strId = null;
			try
			{
				// Matches on the path as given, like IsFilepath. Returns the id of the last
				// matching book, or null when none match.
				string strXpath = string.Format("//book[path={0}]", XPathLiteral(fileName));
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Properties.Settings.Default.XMLPATH);
				
				XmlNodeList xNodeList = xmlDoc.SelectNodes(strXpath);
				
				foreach(XmlNode xNode in xNodeList)
				{
					strId = xNode.ChildNodes[XMLNodeIndex.ID].InnerText;
				}
			}
			catch
			{
				MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			return strId;
		}
		
		/// <summary>
		/// 検索文字から表紙画像のパスを返すメソッド
		/// </summary>
		public string GetBookData(string key, string searchString, string node)
		{
			string coverPath = string.Empty;
			
			try
			{
				// key is placed into the query as written, so it must be a child element name such
				// as "id". The result is the coverimagepath child of the last matching book, or an
				// empty string when none match.
				string strXpath = string.Format("//book[{0}={1}]", key, XPathLiteral(searchString), node);
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(Properties.Settings.Default.XMLPATH);
				
				XmlNodeList xNodeList = xmlDoc.SelectNodes(strXpath);
				
				foreach(XmlNode xNode in xNodeList)
				{
					coverPath = xNode.ChildNodes[XMLNodeIndex.COVERIMAGEPATH].InnerText;
				}
			}
			catch
			{
				MessageBox.Show(Properties.Resources.NotReadData, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return coverPath;
		}
		
	}
}
