/*
 * The shelf window and its parts: paging, the cover grid, the start, sorting, searching, the
 * context menu's commands, and what the settings keep between starts.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace prireVan.Tests
{
    public class ShelfTests
    {
        public ShelfTests() { App.Reset(); }

        /// <summary>
        /// The number of images the grid holds is the number of covers on the page now shown.
        /// </summary>
        static int Shown(Bookshelf shelf) => App.Field<ArrayList>(App.Grid(shelf), "images").Count;
        static T Control<T>(Bookshelf shelf, string name) => App.Field<T>(shelf, name);

        /// <summary>
        /// Keys arrive as KeyUp, where the search box acts on Enter and the grid acts on Delete.
        /// </summary>
        static void Key(Control control, Keys key) =>
            App.Call(control, typeof(Control), "OnKeyUp", new KeyEventArgs(key));

        /// <summary>True when the image holds dark pixels, as drawn text does.</summary>
        static bool HasText(Image image)
        {
            var bmp = (Bitmap)image;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.3) return true;
            return false;
        }

        [Fact]
        public void PagingClipsTheEndAndStepsBackPastTheLastItem()
        {
            var paging = new PagingControl();
            int page = 3;
            // Page 3 at 8 a page starts at (3−1)×8 = 16, and its end of 24 is clipped to the 20
            // items.
            Index index = paging.GetDisplayIndex(8, ref page, 20);
            Assert.Equal((16, 20), (index.START, index.END));

            page = 4;
            // Page 4 would start at 24, which is not below the 24 items, so the range comes out as
            // page 3's: 16 to 24.
            index = paging.GetDisplayIndex(8, ref page, 24);
            Assert.Equal((16, 24), (index.START, index.END));
            index = paging.GetDisplayIndex(8, ref page, 20);
            Assert.Equal((16, 20), (index.START, index.END));

            page = 1;
            index = paging.GetDisplayIndex(8, ref page, 0);
            // With no items the range is empty, 0 to 0.
            Assert.Equal((0, 0), (index.START, index.END));
        }

        [Fact]
        public void GridFitsCellsAndMovesTheSelectionByMouseAndArrowKeys()
        {
            var grid = new ThumbnailList { ImageWidth = 100, ImageHieght = 132, PaddingWidth = 30, PaddingHeight = 5, BarHeight = 17 };
            grid.Size = new Size(640, 380);
            using (var cover = App.Image(100, 132, Color.Red))
                for (int i = 0; i < 6; i++) grid.Add(cover);

            // With 160-pixel cells, a width of 640 holds 4 columns and a height of 380 holds 2
            // rows (320, with 60 left over), which makes 8 cells.
            Assert.Equal((4, 2, 8, 160), (grid.ColsCount, grid.RowsCount, grid.GridCount, grid.ThumbSize));

            // x 170 falls in the second column (160–319) of row 0, which is index 1.
            App.Call(grid, typeof(ThumbnailList), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 170, 10, 0));
            Assert.Equal(1, grid.SelectedIndex);
            // x 330, y 200 is column 2 of row 1, which is cell 6; only covers 0–5 exist, so the
            // selection stays at 1.
            App.Call(grid, typeof(ThumbnailList), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 330, 200, 0));
            Assert.Equal(1, grid.SelectedIndex);   // no cover in that cell

            var moves = new[] { Keys.Down, Keys.Down, Keys.Left, Keys.Up, Keys.Up, Keys.Left, Keys.Left };
            // seen is lazy, so the moves run in order only at ToArray; from 1, Down gives 5, Down
            // again has no cover below, Left gives 4, Up gives 0, and then Up and Left stay at the
            // edge.
            var seen = moves.Select(k => { App.Call(grid, typeof(ThumbnailList), "IsInputKey", k); return grid.SelectedIndex; });
            Assert.Equal(new[] { 5, 5, 4, 0, 0, 0, 0 }, seen.ToArray());

            // A click in the strip right of the last column selects nothing.
            grid.Size = new Size(700, 380);
            // The 4 columns end at 640, so x 680 hits no cell, and the index is expected to remain
            // 0.
            App.Call(grid, typeof(ThumbnailList), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 680, 10, 0));
            Assert.Equal(0, grid.SelectedIndex);
        }

        [Fact]
        public void StartOpensTheLaidOutShelfAndCreatesTheWorkingFolder()
        {
            Directory.SetCurrentDirectory(App.Home);
            // With the working folder removed, the start must create it again with a new
            // Bookshelf.xml, which is checked at the end.
            Directory.Delete(App.WorkDir, true);
            Control[] layout = null;
            string title = null;

            App.Start(shelf =>
            {
                title = shelf.Text;
                layout = new Control[] { Control<Panel>(shelf, "panel_ToolBar"), App.Grid(shelf), Control<Panel>(shelf, "panel_PageBar"),
                    Control<Button>(shelf, "customButton_Title"), Control<Button>(shelf, "customButton_Author"), Control<Panel>(shelf, "panel_SearchTextBox") };
                Assert.Equal(8, App.Grid(shelf).GridCount);
                // The page bar ends exactly at the bottom of the client area.
                Assert.Equal(shelf.ClientSize.Height, layout[2].Bottom);
            });

            Control toolBar = layout[0], grid = layout[1], pageBar = layout[2];
            Assert.Equal("本棚", title);
            Assert.Equal(0, toolBar.Top);
            Assert.Equal(toolBar.Bottom, grid.Top);
            Assert.True(grid.Bottom <= pageBar.Top);
            // The Title button, the Author button and the search box follow one another from left
            // to right without overlapping.
            Assert.True(layout[4].Left > layout[3].Right && layout[5].Left > layout[4].Right);
            var doc = new XmlDocument();
            doc.Load(Path.Combine(App.WorkDir, "Bookshelf.xml"));
            Assert.Equal("bookshelf", doc.DocumentElement.Name);
        }

        [Fact]
        public void ShelfPagesSortsAndSearchesTheCatalogue()
        {
            string[] authors = { "Kenji", "Akiko", "Osamu", "Ichiyo", "Ogai", "Soseki", "Ryunosuke", "Yasunari", "Yukio", "Smith" };
            for (int i = 0; i < 10; i++)
                App.Store("Book " + (char)('J' - i), authors[i], i % 2 == 0 ? Color.Blue : (Color?)null);

            using (Bookshelf shelf = App.Open())
            {
                Button previous = Control<Button>(shelf, "customButton_Previous"), next = Control<Button>(shelf, "customButton_NextPage");
                // In title order Book A is first; 10 books at 8 a page leave 8 on page 1 and 2 on
                // page 2, so only Next is shown.
                Assert.Equal("Book A", App.Titles(shelf)[0]);
                Assert.Equal(8, Shown(shelf));
                Assert.False(previous.Visible);
                Assert.True(next.Visible);

                // A cover is shown as it is; a book without one gets its title and author drawn.
                ArrayList images = App.Field<ArrayList>(App.Grid(shelf), "images");
                Assert.True(HasText((Image)images[0]));
                // Book A (i 9) has no cover and gets drawn text; Book B has a blue cover and no
                // dark pixel.
                Assert.False(HasText((Image)images[1]));

                next.PerformClick();
                Assert.Equal(2, Shown(shelf));
                Assert.True(previous.Visible);
                Assert.False(next.Visible);
                previous.PerformClick();
                Assert.Equal(8, Shown(shelf));

                Control<Button>(shelf, "customButton_Author").PerformClick();
                Assert.Equal(authors.OrderBy(a => a).ToArray(), App.BookList(shelf).Select(b => b.AUTHOR).ToArray());
                // After one press the author counter reads 1, and the books come in ascending
                // author order.
                Assert.Equal(1, App.Field<int>(shelf, "AuthorButtonClick"));

                TextBox search = Control<TextBox>(shelf, "textBox_Search");
                search.Text = "ＹＵ";
                Key(search, Keys.Enter);
                // Full-width ＹＵ becomes yu, which under the author sort is found in Ryunosuke
                // (Book D, i 6) and Yukio (Book B, i 8), listed in that author order.
                Assert.Equal(new[] { "Book D", "Book B" }, App.Titles(shelf));   // Ryunosuke, Yukio

                Control<Button>(shelf, "customButton_Title").PerformClick();
                search.Text = "book j";
                Key(search, Keys.Enter);
                // Back under the title sort, the term book j matches only Book J, and the title
                // counter reads 1 after its one press.
                Assert.Equal(new[] { "Book J" }, App.Titles(shelf));
                Assert.Equal(1, App.Field<int>(shelf, "TitleButtonClick"));
            }
        }

        [Fact]
        public void SelectionSortAndGridSizeAreKeptBetweenStarts()
        {
            WritingBookData[] books = Enumerable.Range(0, 10).Select(i => App.Store("Title " + i, "Author " + (9 - i))).ToArray();
            // Title 9 is tenth in title order, so at 8 a page it opens on page 2 at index 1.
            App.Settings["SelectedItem"] = books[9].ID;

            using (Bookshelf shelf = App.Open())
            {
                Assert.Equal(2, App.Field<int>(shelf, "pageNo"));
                Assert.Equal(1, App.Grid(shelf).SelectedIndex);
                Control<Button>(shelf, "customButton_Author").PerformClick();
                // Growing the window 160 wider and 182 taller takes the grid from 4×2 to 5×3.
                shelf.Size = new Size(shelf.Width + 160, shelf.Height + 182);
                Application.DoEvents();
                Assert.Equal((5, 3), (App.Grid(shelf).ColsCount, App.Grid(shelf).RowsCount));
                // Closing is expected to store the grid size, sort and selection that the next
                // Open reads back.
                shelf.Close();
            }

            using (Bookshelf shelf = App.Open())
            {
                Assert.Equal((5, 3), (App.Grid(shelf).ColsCount, App.Grid(shelf).RowsCount));
                // The author sort is kept: Title 9 has Author 0, so it leads, and as the
                // still-selected book it sits at index 0 on page 1.
                Assert.Equal("Title 9", App.Titles(shelf)[0]);
                Assert.Equal(0, App.Grid(shelf).SelectedIndex);
            }
        }

        [Fact]
        public void ResizeKeepsTheBookPickedAfterAnEdgeDrag()
        {
            for (int i = 0; i < 20; i++) App.Store("Book " + i.ToString("00"), "Ann");
            using (Bookshelf shelf = App.Open())
            {
                ThumbnailList grid = App.Grid(shelf);
                grid.ThumbnailList_SetSelectedFrame(1);
                // The right edge dragged one cell wider: the sizing message, then the new size.
                IntPtr rect = Marshal.AllocHGlobal(16);
                // A RECT as four 32-bit ints, left, top, right and bottom, with the right edge
                // moved 160, one cell.
                int[] edges = { shelf.Left, shelf.Top, shelf.Right + 160, shelf.Bottom };
                for (int i = 0; i < 4; i++) Marshal.WriteInt32(rect, i * 4, edges[i]);
                // The sizing message goes straight to WndProc with the new rectangle, before the
                // size itself changes, in the order an edge drag produces.
                App.Call(shelf, typeof(Bookshelf), "WndProc", Message.Create(shelf.Handle, 0x0214, (IntPtr)2, rect));
                Marshal.FreeHGlobal(rect);
                shelf.Size = new Size(shelf.Width + 160, shelf.Height);
                Application.DoEvents();

                Control<Button>(shelf, "customButton_NextPage").PerformClick();
                grid.ThumbnailList_SetSelectedFrame(3);
                // On page 2 the picked book's place in the whole list is its index plus one page
                // of GridCount.
                string picked = App.Titles(shelf)[grid.SelectedIndex + grid.GridCount];
                // This resize comes with no sizing message, yet the page and index must still be
                // worked out again so that the same book stays picked.
                shelf.Size = new Size(shelf.Width + 160, shelf.Height + 182);   // maximized: no sizing message
                Application.DoEvents();
                int page = App.Field<int>(shelf, "pageNo");
                // Whatever page the resize lands on, pageNo and the index together must point back
                // to the picked book.
                Assert.Equal(picked, App.Titles(shelf)[grid.SelectedIndex + grid.GridCount * (page - 1)]);
            }
        }

        [Fact]
        public void DeleteAsksAndRemovesTheBookWithItsCover()
        {
            WritingBookData first = App.Store("A first", "Ann", Color.Blue);
            App.Store("B second", "Bob");
            using (Bookshelf shelf = App.Open())
            {
                ThumbnailList grid = App.Grid(shelf);
                grid.ThumbnailList_SetSelectedFrame(0);

                // Answering No keeps both books; the question quotes the selected title.
                var asked = App.Answer(() => Key(grid, Keys.Delete), f => DialogResult.No);
                Assert.Equal(new[] { "「A first」を本棚から削除しますか？" }, asked);
                Assert.Equal(2, App.BookList(shelf).Count);

                grid.ThumbnailList_SetSelectedFrame(0);
                // Yes removes the book from the list, from the catalogue and removes its cover
                // file.
                App.Answer(() => Control<ToolStripMenuItem>(shelf, "DeleteToolStripMenuItem").PerformClick(), f => DialogResult.Yes);
                Assert.Equal(new[] { "B second" }, App.Titles(shelf));
                Assert.Single(new XMLConnector().XMLReader("", 0));
                Assert.False(File.Exists(Path.Combine("CoverImage", first.COVERIMAGE)));
            }
        }

        [Fact]
        public void DetailsDialogShowsTheSelectedBook()
        {
            App.Store("Only", "Ann,Bob", Color.Blue);
            using (Bookshelf shelf = App.Open())
            {
                App.Grid(shelf).ThumbnailList_SetSelectedFrame(0);
                string[] texts = null;
                Point cover = Point.Empty;
                App.Answer(() => Control<ToolStripMenuItem>(shelf, "BookInfoToolStripMenuItem").PerformClick(), f =>
                {
                    texts = new[] { "label_TitleText", "label_AuthorText", "label_PublisherText", "label_publicationdatesText" }
                        .Select(n => App.Field<Label>(f, n).Text).ToArray();
                    cover = App.Field<PictureBox>(f, "pictureBox_CoverImage").Location;
                    App.Field<Button>(f, "button_Close").PerformClick();
                    return DialogResult.None;
                });
                // The author Ann,Bob is shown with a space for the comma, and the date as
                // yyyy年MM月dd日 with the month and day zero-padded.
                Assert.Equal(new[] { "Only", "Ann Bob", "Pub House", "2010年05月01日" }, texts);
                // The cover picture sits inside the dialog, away from its top-left corner.
                Assert.True(cover.X > 0 && cover.Y > 0);
            }
        }

        [Fact]
        public void CoverTextSettingStoresTheFontAndRedrawsPlaceholders()
        {
            App.Store("No cover", "Ann");
            using (Bookshelf shelf = App.Open())
            {
                // A clone keeps the old pixels to compare with, whatever becomes of the grid's
                // image after the setting changes.
                var before = (Bitmap)((Image)App.Field<ArrayList>(App.Grid(shelf), "images")[0]).Clone();
                string chosen = null;
                App.Answer(() => Control<ToolStripMenuItem>(shelf, "CoverFontSettingToolStripMenuItem").PerformClick(), f =>
                {
                    ListBox list = App.Field<ListBox>(f, "listBox_FontFamily");
                    // Takes the first family whose name starts with IPA and contains Mincho, so
                    // such a font must be installed for this test.
                    chosen = list.Items.Cast<string>().First(n => n.StartsWith("IPA") && n.Contains("Mincho"));
                    list.SelectedItem = chosen;
                    App.Field<Button>(f, "button_OK").PerformClick();
                    return DialogResult.None;
                });

                // OK wrote the chosen family to the FontFamily setting.
                Assert.Equal(chosen, App.Settings["FontFamily"]);
                var after = (Bitmap)App.Field<ArrayList>(App.Grid(shelf), "images")[0];
                // Each i is read as column i % Width and row i / Width; in a 100-wide image, i 250
                // is pixel (50, 2).
                bool same = Enumerable.Range(0, after.Width * after.Height)
                    .All(i => after.GetPixel(i % after.Width, i / after.Width) == before.GetPixel(i % after.Width, i / after.Width));
                // The placeholder was redrawn in the new font, so at least one pixel differs.
                Assert.False(same);
            }
        }
    }
}
