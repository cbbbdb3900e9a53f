/*
 * Importing books: GetEPUBData's reading of an EPUB through libepub and DotNetZip, and the three
 * ways a book arrives (a drop on the shelf, the command line, the sample folder at first start).
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace prireVan.Tests
{
    public class ImportTests
    {
        public ImportTests() { App.Reset(); }

        /// <summary>Reads a book as the shelf does: thumbnail base 100×132, message flag 1.</summary>
        static WritingBookData Read(string path)
        {
            // Any message shown while reading is captured, and Assert.Empty fails the test if a
            // valid book produces one; 100×132 is the size later expected of the saved thumbnail.
            var book = new BookData { thumbBaseWidth = 100, thumbBaseHeight = 132, messageFlag = 1 };
            WritingBookData data = null;
            // The read runs inside App.Messages so that a message box is collected instead of
            // blocking the test.
            Assert.Empty(App.Messages(() => data = book.GetEPUBData(path)));
            return data;
        }

        /// <summary>
        /// Raises OnDragDrop on the grid, looked up on Control, with a FileDrop holding the one
        /// path, as a drag from a file window would.
        /// </summary>
        static void Drop(Bookshelf shelf, string path) =>
            App.Call(App.Grid(shelf), typeof(Control), "OnDragDrop",
                new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

        [Fact]
        public void Epub2IsReadWithItsMetadataAndCoverThumbnail()
        {
            string path = App.Epub("Two Creators.epub", "Two Creators", new[] { "Taro Yamada", "Hanako Sato" });

            WritingBookData data = Read(path);

            Assert.Equal(path, data.PATH);
            Assert.Equal("Two Creators", data.TITLE);
            // Each creator becomes name(reading) and creators are joined with commas; in this book
            // each reading equals its name.
            Assert.Equal("Taro Yamada(Taro Yamada),Hanako Sato(Hanako Sato)", data.AUTHOR);
            Assert.Equal("978-4-00-000000-1", data.IDENTIFIER);
            Assert.Equal("Pub House", data.PUBLISHER);
            Assert.Equal(new DateTime(2010, 5, 1), data.PUBLICATIONDATES);
            // The thumbnail is named by the ID with its hyphens removed, plus .png; an ID of a-b-c
            // would give abc.png.
            Assert.Equal(data.ID.Replace("-", "") + ".png", data.COVERIMAGE);
            using (var thumb = Image.FromFile(Path.Combine(App.WorkDir, "CoverImage", data.COVERIMAGE)))
                Assert.Equal(new Size(100, 132), thumb.Size);
        }

        [Fact]
        public void CoverTitleAndFileRulesOfGetEPUBData()
        {
            // EPUB 3: the manifest item marked cover-image.
            WritingBookData epub3 = Read(App.Epub("Three.epub", "Three", new[] { "Ann" }, "properties"));
            // With "properties" as the cover argument, the cover is reached by the EPUB 3 route,
            // and a thumbnail file is still written.
            Assert.True(File.Exists(Path.Combine(App.WorkDir, "CoverImage", epub3.COVERIMAGE)));

            // No cover: no thumbnail. No title: the UnknownTitle text.
            WritingBookData bare = Read(App.Epub("Bare.epub", null, new[] { "Ann" }, null));
            // Without a cover, COVERIMAGE is the empty string, not null.
            Assert.Equal(string.Empty, bare.COVERIMAGE);
            Assert.Equal("タイトル不明", bare.TITLE);

            // Not an EPUB: the NotEPUBOpen message, and no ID, so nothing is stored.
            string text = Path.Combine(App.Books, "text.epub");
            File.WriteAllText(text, "not a zip");
            WritingBookData none = null;
            var messages = App.Messages(() => none = new BookData { messageFlag = 0 }.GetEPUBData(text));
            // The single NotEPUBOpen message includes the full path of the file that failed.
            Assert.Equal(new[] { "該当のEPUBファイル" + text + "は、開けません。コンテンツが破損している可能性があります" }, messages);
            // An object still comes back from a failed read, and its null ID is what marks it as
            // not to be stored.
            Assert.Null(none.ID);
        }

        [Fact]
        public void DroppedBookIsStoredAndSelectedOnceOnly()
        {
            App.Store("A stored", "Ann");
            string path = App.Epub("Dropped.epub", "Dropped", new[] { "Bob" }, null);
            using (Bookshelf shelf = App.Open())
            {
                // A new drop shows no message, adds the book after the stored one in title order
                // and selects it at index 1.
                Assert.Empty(App.Messages(() => Drop(shelf, path)));
                Assert.Equal(new[] { "A stored", "Dropped" }, App.Titles(shelf));
                Assert.Equal(1, App.Grid(shelf).SelectedIndex);

                var again = App.Messages(() => Drop(shelf, path));
                // The same path dropped again is refused with the already-registered message,
                // which names the path.
                Assert.Equal(new[] { "該当のファイル" + path + "は、既に本棚に登録されています" }, again);

                string text = Path.Combine(App.Books, "text.epub");
                File.WriteAllText(text, "not a zip");
                Assert.Single(App.Messages(() => Drop(shelf, text)));
                // The broken file gave exactly one message and the catalogue still holds two
                // books.
                Assert.Equal(2, new XMLConnector().XMLReader("", 0).Length);
            }
        }

        [Fact]
        public void SampleFolderIsRegisteredAtFirstStart()
        {
            string sample = Path.Combine(App.Dir, "sample");
            Directory.CreateDirectory(sample);
            try
            {
                File.Copy(App.Epub("Sample.epub", "Sample", new[] { "Ann" }), Path.Combine(sample, "Sample.epub"), true);
                // Deleting the catalogue makes this start a first start, which is when the sample
                // folder is registered.
                File.Delete(Path.Combine(App.WorkDir, "Bookshelf.xml"));
                string[] titles = null;

                App.Start(shelf => titles = App.Titles(shelf));

                Assert.Equal(new[] { "Sample" }, titles);
            }
            finally
            {
                // Removed even when an assertion fails, so no later first start finds a sample
                // book.
                Directory.Delete(sample, true);
            }
        }
    }
}
