/*
 * The catalogue, Bookshelf.xml, through XMLConnector: written, read back, searched, looked up and
 * deleted as the shelf does it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace prireVan.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test begins from the reset catalogue
        /// and folders.
        /// </summary>
        public CatalogueTests() { App.Reset(); }

        [Fact]
        public void CreateDataFileWritesAnEmptyBookshelfRoot()
        {
            var doc = new XmlDocument();
            // No book is stored before this, so the file is checked as the reset leaves it: a
            // bookshelf root with no children.
            doc.Load("Bookshelf.xml");
            Assert.Equal("bookshelf", doc.DocumentElement.Name);
            Assert.Empty(doc.DocumentElement.ChildNodes);
        }

        [Fact]
        public void WrittenBooksReadBackInOrderWithEveryField()
        {
            WritingBookData first = App.Store("First", "Ann");
            App.Store("Second", "Bob");

            // An empty search term with sort kind 0 returns every record, and the expected order
            // is the order of storing, First then Second.
            WritingBookData[] read = new XMLConnector().XMLReader("", 0);

            Assert.Equal(new[] { "First", "Second" }, read.Select(b => b.TITLE));
            WritingBookData b0 = read[0];
            Assert.Equal(first.ID, b0.ID);
            Assert.Equal(first.PATH, b0.PATH);
            Assert.Equal("Ann", b0.AUTHOR);
            // The reading and publisher values are the ones App.Store writes for each book, so
            // these expectations follow that helper.
            Assert.Equal("Ann reading", b0.AUTHORREADING);
            Assert.Equal("Pub House", b0.PUBLISHER);
            Assert.Equal("Pub reading", b0.PUBLISHERREADING);
            Assert.Equal(new DateTime(2010, 5, 1), b0.PUBLICATIONDATES);
        }

        [Fact]
        public void SearchFoldsCaseAndFullWidthAndTakesQuotes()
        {
            App.Store("Rust Book ２", "O'Brien");
            App.Store("Other", "Smith");
            var df = new XMLConnector();

            // Title search (sort kind 0): the term is narrowed and lowered; the title's capitals
            // and full-width digits are folded.
            Assert.Single(df.XMLReader("BOOK 2", 0));
            // Full-width ＲＵＳＴ becomes rust and is found in the folded title "rust book 2";
            // likewise "BOOK 2" becomes "book 2".
            Assert.Single(df.XMLReader("ＲＵＳＴ", 0));
            Assert.Single(df.XMLReader("２", 0));
            // Smith is only an author, so a title search for it finds nothing.
            Assert.Empty(df.XMLReader("Smith", 0));
            // Author search (sort kind 1), with a quote in the term.
            Assert.Equal("Other", df.XMLReader("SMITH", 1).Single().TITLE);
            // The apostrophe in the term must not break the query; lowered, o'b is found inside
            // o'brien.
            Assert.Equal("Rust Book ２", df.XMLReader("o'b", 1).Single().TITLE);
        }

        [Fact]
        public void LookupsByPathAndIdMatchTheStoredRecord()
        {
            WritingBookData book = App.Store("Mixed Case", "Ann");
            var df = new XMLConnector();

            Assert.True(df.IsFilepath(book.PATH));
            // Path lookups are case-sensitive, so the lowered path is not found and the uppercased
            // one gives a null ID.
            Assert.False(df.IsFilepath(book.PATH.ToLower()));
            Assert.Equal(book.ID, df.GetID(book.PATH));
            Assert.Null(df.GetID(book.PATH.ToUpper()));
            // GetStartPath goes from the ID back to the stored path, the reverse of GetID.
            Assert.Equal(book.PATH, df.GetStartPath(book.ID));

            BookData info = df.GetBookDataInfo(book.ID);
            Assert.Equal("Mixed Case", info.TITLE);
            Assert.Equal("Ann", info.AUTHOR);
            Assert.Equal("Pub House", info.PUBLISHER);
            Assert.Equal(new DateTime(2010, 5, 1), info.PUBLICATIONDATES);
        }

        [Fact]
        public void DeleteRemovesTheRecordAndItsCover()
        {
            WritingBookData gone = App.Store("Gone", "Ann", Color.Blue);
            WritingBookData kept = App.Store("Kept", "Bob", Color.Green);

            // Only the ID and title are passed; the checks below cover the record and the cover
            // file.
            new XMLConnector().DeleteBookData(gone.ID, gone.TITLE);

            Assert.Equal(new[] { kept.ID }, new XMLConnector().XMLReader("", 0).Select(b => b.ID));
            // The cover file named by COVERIMAGE, under CoverImage in the current directory, is
            // deleted along with its record, and the kept book's cover stays.
            Assert.False(File.Exists(Path.Combine("CoverImage", gone.COVERIMAGE)));
            Assert.True(File.Exists(Path.Combine("CoverImage", kept.COVERIMAGE)));
        }
    }
}
