/*
 * The harness the tests share: it runs the bookshelf as `mono Bookshelf.exe` runs it, in a home of
 * its own (XDG_DATA_HOME, so the working folder and the user settings land there), with a command
 * line the test chooses, and answers the message boxes and dialogs that the program opens.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace prireVan.Tests
{
    static class App
    {
        /// <summary>The folder of Bookshelf.exe, nordenia.exe (the reader stand-in) and libepub.so.</summary>
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "bookshelf-tests");
        public static readonly string WorkDir = Path.Combine(Home, "nordenia");
        /// <summary>Where the tests' EPUB files lie: a folder whose name holds capitals.</summary>
        public static readonly string Books = Path.Combine(Home, "My Books");
        public static readonly string Opened = Path.Combine(Dir, "opened.txt");

        static App()
        {
            if (Directory.Exists(Home)) Directory.Delete(Home, true);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
            Directory.CreateDirectory(Books);
            // The update check of each start goes to a closed local port and ends at once.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
            SetCommandLine();
            // The first start makes Bookshelf.exe the entry assembly, as `mono Bookshelf.exe` does.
            Start(shelf => { });
            Settings["UpdateCheck"] = 1;
        }

        /// <summary>A fresh catalogue: no Bookshelf.xml, no covers, no reader log, default settings.</summary>
        public static void Reset()
        {
            Directory.CreateDirectory(WorkDir);
            Directory.SetCurrentDirectory(WorkDir);
            File.Delete(Path.Combine(WorkDir, "Bookshelf.xml"));
            if (Directory.Exists(Path.Combine(WorkDir, "CoverImage")))
                Directory.Delete(Path.Combine(WorkDir, "CoverImage"), true);
            File.Delete(Opened);
            SetCommandLine();
            Settings["SelectedItem"] = "";
            Settings["SelectedSortKind"] = 0;
            Settings["ColsCount"] = 4;
            Settings["RowsCount"] = 2;
            Settings["FontFamily"] = "ＭＳ 明朝";
            Settings["UpdateCheck"] = 1;
            new XMLConnector().CreateDataFile();
        }

        public static ApplicationSettingsBase Settings =>
            (ApplicationSettingsBase)typeof(Bookshelf).Assembly.GetType("prireVan.Properties.Settings").GetProperty("Default").GetValue(null);

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>The command line that Environment.GetCommandLineArgs gives, after the exe.</summary>
        public static void SetCommandLine(params string[] args)
        {
            string[] all = new[] { Path.Combine(Dir, "Bookshelf.exe") }.Concat(args).ToArray();
            mono_runtime_set_main_args(all.Length, all);
        }

        /// <summary>
        /// Runs Program.Main, hands the shelf window to look once it is idle, then closes it.
        /// Returns the texts of the message boxes shown meanwhile, each answered with OK.
        /// </summary>
        public static List<string> Start(Action<Bookshelf> look)
        {
            Exception failed = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Bookshelf shelf = Application.OpenForms.OfType<Bookshelf>().FirstOrDefault();
                if (shelf == null || !shelf.Visible) return;
                Application.Idle -= idle;
                try { look(shelf); } catch (Exception ex) { failed = ex; }
                shelf.Close();
            };
            Application.Idle += idle;
            List<string> messages = Messages(() => AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Dir, "Bookshelf.exe")));
            Application.Idle -= idle;
            if (failed != null) throw new Exception("look failed", failed);
            return messages;
        }

        /// <summary>A shelf window, shown and loaded.</summary>
        public static Bookshelf Open()
        {
            Bookshelf shelf = new Bookshelf();
            shelf.Show();
            Application.DoEvents();
            return shelf;
        }

        /// <summary>
        /// Runs act; each message box or dialog it opens is handed to answer, which says how it
        /// closes (None: answer closed it itself). Returns the texts of the message boxes and the titles of the dialogs, in order.
        /// </summary>
        public static List<string> Answer(Action act, Func<Form, DialogResult> answer)
        {
            var seen = new List<string>();
            var done = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !f.Visible || done.Contains(f)) continue;
                        done.Add(f);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                        DialogResult result = answer(f);
                        if (result != DialogResult.None) f.DialogResult = result;
                    }
                };
                timer.Start();
                act();
            }
            return seen;
        }

        /// <summary>Answers every message box with OK.</summary>
        public static List<string> Messages(Action act) => Answer(act, f => DialogResult.OK);

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>Calls a non-public method, as the framework or an event does.</summary>
        public static object Call(object o, Type type, string name, params object[] args) =>
            type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        public static ThumbnailList Grid(Bookshelf shelf) => Field<ThumbnailList>(shelf, "ThumbnailList_Bookshelf");

        public static List<BookData> BookList(Bookshelf shelf) => Field<List<BookData>>(shelf, "BookList");

        /// <summary>Titles on the shelf, in the order shown.</summary>
        public static string[] Titles(Bookshelf shelf) => BookList(shelf).Select(b => b.TITLE).ToArray();

        /// <summary>Waits for the reader stand-in to write its log, and reads it.</summary>
        public static string[] ReaderLog(int lines)
        {
            for (int i = 0; i < 300 && (!File.Exists(Opened) || File.ReadAllLines(Opened).Length < lines); i++)
                Thread.Sleep(100);
            return File.Exists(Opened) ? File.ReadAllLines(Opened) : new string[0];
        }

        /// <summary>A record as XMLWriter stores it, with an optional cover file in CoverImage.</summary>
        public static WritingBookData Store(string title, string author, Color? cover = null)
        {
            var book = new WritingBookData
            {
                ID = Guid.NewGuid().ToString(), PATH = Path.Combine(Books, title + ".epub"), TITLE = title,
                AUTHOR = author, AUTHORREADING = author + " reading", COVERIMAGE = string.Empty,
                PUBLICATIONDATES = new DateTime(2010, 5, 1), PUBLISHER = "Pub House", PUBLISHERREADING = "Pub reading",
                IDENTIFIER = "978-4", READERFIELD = string.Empty,
            };
            if (cover != null)
            {
                Directory.CreateDirectory("CoverImage");
                book.COVERIMAGE = book.ID.Replace("-", "") + ".png";
                using (var bmp = Image(100, 132, cover.Value))
                    bmp.Save(Path.Combine("CoverImage", book.COVERIMAGE), ImageFormat.Png);
            }
            new XMLConnector().XMLWriter(book);
            return book;
        }

        public static Bitmap Image(int width, int height, Color color)
        {
            var bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
            return bmp;
        }

        /// <summary>
        /// Writes an EPUB into Books: cover "meta" (EPUB 2, meta name="cover"), "properties"
        /// (EPUB 3, cover-image) or null; the cover lies at the href images/cover%20a.png under OEBPS/.
        /// </summary>
        public static string Epub(string name, string title, string[] creators, string cover = "meta")
        {
            string path = Path.Combine(Books, name);
            var meta = new StringBuilder();
            if (title != null) meta.Append("<dc:title>" + title + "</dc:title>");
            foreach (string c in creators) meta.Append("<dc:creator opf:role=\"aut\">" + c + "</dc:creator>");
            meta.Append("<dc:identifier id=\"bookid\" opf:scheme=\"ISBN\">978-4-00-000000-1</dc:identifier>");
            meta.Append("<dc:publisher>Pub House</dc:publisher><dc:date>2010-05-01</dc:date>");
            string item = "<item id=\"text\" href=\"text.xhtml\" media-type=\"application/xhtml+xml\"/>";
            if (cover == "meta") meta.Append("<meta name=\"cover\" content=\"cov\"/>");
            if (cover != null)
                item += "<item id=\"cov\" href=\"images/cover%20a.png\" media-type=\"image/png\""
                      + (cover == "properties" ? " properties=\"cover-image\"/>" : "/>");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("mimetype", "application/epub+zip").CompressionLevel = Ionic.Zlib.CompressionLevel.None;
                zip.AddEntry("META-INF/container.xml", "<?xml version=\"1.0\"?><container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles><rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>");
                zip.AddEntry("OEBPS/content.opf", "<?xml version=\"1.0\"?><package xmlns=\"http://www.idpf.org/2007/opf\" version=\"" + (cover == "properties" ? "3.0" : "2.0")
                    + "\" unique-identifier=\"bookid\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:opf=\"http://www.idpf.org/2007/opf\">"
                    + meta + "</metadata><manifest>" + item + "</manifest><spine><itemref idref=\"text\"/></spine></package>");
                zip.AddEntry("OEBPS/text.xhtml", "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>t</title></head><body><p>t</p></body></html>");
                if (cover != null)
                {
                    var png = new MemoryStream();
                    using (var bmp = Image(300, 400, Color.Red)) bmp.Save(png, ImageFormat.Png);
                    zip.AddEntry("OEBPS/images/cover a.png", png.ToArray());
                }
                zip.Save(path);
            }
            return path;
        }
    }
}
