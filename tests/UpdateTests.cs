/*
 * The update check at start: IsUpdate asks http://updates.example/download/version.txt, here
 * through a proxy setting that points at a listener of the test's own on 127.0.0.1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace prireVan.Tests
{
    /// <summary>
    /// Each test gets a fresh catalogue with no last-check date, plus a local HTTP listener that
    /// web requests reach through the default proxy. Dispose puts back the closed-port proxy and
    /// the UpdateCheck value of 1 that App sets.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint once
        /// Start has run.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>The request lines the listener was sent.</summary>
        readonly List<string> requests = new List<string>();
        /// <summary>
        /// This is the reply body. The tests change it between calls to make the server's version
        /// equal to the exe's, or unparsable.
        /// </summary>
        string version = "1.1.0.0";

        public UpdateTests()
        {
            App.Reset();
            App.Settings["LastUpdateDate"] = "";
            listener.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Serve runs unawaited for the life of the test, and listener.Stop in Dispose ends its
            // accept loop.
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
            App.Settings["UpdateCheck"] = 1;
        }

        async Task Serve()
        {
            while (true)
            {
                // Each connection handles one request, since the Connection: close reply and the
                // disposal after writing end the exchange.
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    // Only the request line is kept. Through a proxy it carries the absolute URL,
                    // which the first test checks.
                    lock (requests) requests.Add(reader.ReadLine());
                    // This skips the headers up to the blank line that ends them.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] body = Encoding.ASCII.GetBytes(version + "\r\n");
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        static bool IsUpdate(Bookshelf shelf, out string versionNo)
        {
            // Invoke writes the out parameter's value back into this one-element array.
            var args = new object[] { null };
            bool newer = (bool)App.Call(shelf, typeof(Bookshelf), "IsUpdate", args);
            versionNo = (string)args[0];
            return newer;
        }

        [Fact]
        public void IsUpdateComparesTheServersVersionWithTheExes()
        {
            using (Bookshelf shelf = App.Open())
            {
                Assert.True(IsUpdate(shelf, out string newer));
                Assert.Equal("1.1.0.0", newer);
                Assert.Equal("GET http://updates.example/download/version.txt HTTP/1.1", requests[0]);

                // Within UpdateDateLimit days of that check no request is made.
                Assert.False(IsUpdate(shelf, out _));
                // The second call was decided from the stored date alone.
                Assert.Single(requests);

                App.Settings["LastUpdateDate"] = "";
                // A server version equal to the exe's own is not newer.
                version = typeof(Bookshelf).Assembly.GetName().Version.ToString();
                Assert.False(IsUpdate(shelf, out _));

                App.Settings["LastUpdateDate"] = "";
                version = "not a version";
                Assert.False(IsUpdate(shelf, out _));
                // Each cleared date led to exactly one request, even the one whose unparsable
                // reply gives false.
                Assert.Equal(3, requests.Count);
            }
        }

        [Fact]
        public void UpdateDialogAtStartCanTurnTheNoticesOff()
        {
            App.Settings["UpdateCheck"] = 0;
            string shown = null;

            // The answer closes the dialog with its own button, so it returns None and the dialog
            // sets its own result.
            var dialogs = App.Answer(() => App.Open().Close(), f =>
            {
                shown = App.Field<Label>(f, "label_Version").Text;
                App.Field<CheckBox>(f, "checkBox_NoDisplay").Checked = true;
                App.Field<Button>(f, "button_Close").PerformClick();
                return DialogResult.None;
            });

            Assert.Equal(new[] { "アップデート" }, dialogs);
            Assert.Contains("1.1.0.0", shown);
            // Ticking the box before closing set UpdateCheck from 0 to 1.
            Assert.Equal(1, App.Settings["UpdateCheck"]);

            // The next start shows nothing and asks nothing.
            App.Settings["LastUpdateDate"] = "";
            // With UpdateCheck at 1, no dialog opens even though the date is cleared, and the
            // first start's request stays the only one.
            Assert.Empty(App.Answer(() => App.Open().Close(), f => DialogResult.OK));
            Assert.Single(requests);
        }
    }
}
