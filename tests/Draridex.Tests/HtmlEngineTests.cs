/*
 * Checks the HTML engine from parsing through browsing. Catalogue markup is deserialized into a
 * Page, whose queries, element tree, title events and style lookup are then checked. A local
 * HttpListener, driven by Serve on a background thread, lets a Browser navigate, submit forms,
 * follow links, fetch resources and carry a cookie. Its answers put the received request into the
 * page title.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Html.Engine.Browsing;
using Html.Engine.Domain;
using Html.Engine.Domain.Core;
using Html.Engine.Domain.Forms;
using Html.Engine.Domain.Meta;
using Html.Engine.Domain.Styling;
using Html.Engine.Domain.Tables;
using Html.Engine.Serialization;
using Xunit;

namespace Draridex.Tests
{
    public class HtmlEngineTests
    {
        /// <summary>
        /// One page carries every feature under test: metadata, a stylesheet link, a script with a
        /// literal "&lt;", inline styles, a table holding a form, a second form and an image. Serve
        /// also returns it for /index.html.
        /// </summary>
        private const string Catalogue = @"<!DOCTYPE html>
<html>
<head>
<title>Catalogue</title>
<meta name=""language"" content=""cs"">
<meta http-equiv=""Content-Type"" content=""text/html"">
<link rel=""stylesheet"" type=""text/css"" href=""style.css"" title=""main"">
<script type=""text/javascript"">var x = 1 < 2;</script>
</head>
<body background=""bg.png"">
<div id=""main"" title=""Main"" style=""color: red"">Intro <a href=""sub/page2.html"" id=""next"">Next</a>
<p style=""color: blue"">Nested <span id=""inner"">deep</span></p>
</div>
<table id=""grid"" border=""1"" bgcolor=""#ffffff"" width=""50%"" align=""center"">
<caption>Books</caption>
<tr><th>Name</th><th>Pages</th></tr>
<tr><td>Alpha</td><td><form id=""search"" name=""s"" method=""get"" action=""search"">
<input type=""text"" name=""q"" value=""x y""><input type=""password"" name=""p"" value=""pw""><input type=""hidden"" name=""h"" value=""1""><input type=""checkbox"" name=""c""><input type=""submit"" name=""go"">
</form></td></tr>
</table>
<form id=""send"" method=""post"" action=""post""><input name=""note"" value=""a&b""></form>
<img src=""cover.png"" id=""cover"">
</body>
</html>";

        /// <summary>
        /// Each call builds a new Page, so tests that attach handlers or change the title do not
        /// affect one another.
        /// </summary>
        private static Page Parse(string html)
        {
            return new PageDeserializer().Deserialize<Page>(html);
        }

        [Fact]
        public void PageQueriesMatchTheMarkup()
        {
            var page = Parse(Catalogue);

            Assert.Equal("Catalogue", page.Title);
            Assert.Equal("cs", page.Language);
            Assert.Equal("bg.png", page.Background.Location);
            // Metadata keeps document order. The http-equiv entry is reported under its header
            // name and typed as Mime.
            Assert.Equal(new[] { "language", "Content-Type" }, page.GetMetadata().Select(x => x.Name));
            Assert.True(page.GetMetadata()[1].Type == MetadataType.Mime);
            var reference = page.GetReferences().Single();
            Assert.Equal(ReferenceRelationship.Stylesheet, reference.Relationship);
            Assert.Equal("style.css", reference.Link.Location);
            // Script text is kept verbatim, so the "<" inside it is not taken as a tag.
            Assert.Equal("var x = 1 < 2;", page.GetScripts().Single().Content);
            Assert.Equal("sub/page2.html", page.GetLinks().Single().Target.Location);
            Assert.Equal(2, page.GetForms().Length);
            var form = page.GetFormById("search");
            Assert.Equal(SubmitMethod.Get, form.Method);
            Assert.Equal("search", form.Action.Location);
            // The submit and unchecked checkbox inputs count as controls here too. The list
            // follows markup order.
            Assert.Equal(new[] { "q", "p", "h", "c", "go" }, form.GetDescendants().OfType<Control>().Select(x => x.Name));
            // The descendant list holds more than controls, as the OfType filter above shows. The
            // text box with value "x y" sits at index 1.
            Assert.Equal("x y", ((PlainTextBox)form.GetDescendants()[1]).Text);
            Assert.Equal(SubmitMethod.Post, page.GetFormById("send").Method);
            Assert.Equal("cover.png", ((Image)page.GetElementById("cover")).Source.Location);
            // An unknown id yields null rather than an exception.
            Assert.Null(page.GetFormById("none"));
        }

        [Fact]
        public void TreeHoldsRowsCellsLiteralsAndOwners()
        {
            var page = Parse(Catalogue);

            var table = (Table)page.GetElementById("grid");
            Assert.Equal("Books", table.Caption);
            Assert.Equal(1, table.Border);
            Assert.Equal(TableAlignment.Center, table.Align);
            Assert.Equal("50%", table.Width.ToString());
            // The caption is not counted, leaving the header row and the data row.
            Assert.Equal(2, table.RowsCount);
            var header = table.GetCells(table.GetRows()[0]);
            Assert.Equal(new[] { "Name", "Pages" }, header.Select(cell => ((Literal)cell.GetChildren().Single()).Content));
            var formCell = table.GetCells(table.GetRows()[1])[1];
            // Column is zero-based: the form is in the second cell of its row.
            Assert.Equal(1, formCell.Column);
            Assert.Same(formCell, page.GetFormById("search").Owner);

            var main = (Container)page.GetElementById("main");
            Assert.Equal("Main", main.Title);
            // The text before the link is "Intro " in the markup but comes back as "Intro", so
            // literal content is trimmed.
            Assert.Equal("Intro", ((Literal)main.GetChildren()[0]).Content);
            Assert.IsType<LinkElement>(main.GetChildren()[1]);
            var inner = page.GetElementById("inner");
            Assert.Equal("deep", ((Literal)inner.GetChildren().Single()).Content);
            Assert.Same(main, inner.Owner.Owner);
            Assert.Same(page, inner.GetRoot());
            // The path runs from the element upward and stops at main, so the page itself is not
            // part of it.
            Assert.Equal(new[] { inner, inner.Owner, main }, inner.GetRootPath());
        }

        [Fact]
        public void FramesetPageGivesItsFrames()
        {
            var page = Parse("<html><head><title>F</title></head><frameset><frame src=\"a.html\"><frame src=\"b.html\"></frameset></html>");

            Assert.Equal(new[] { "a.html", "b.html" },
                page.GetFrameSet().GetChildren().Cast<Html.Engine.Domain.Frames.Frame>().Select(x => x.Source.Location));
        }

        [Fact]
        public void LooseMarkupStillParses()
        {
            var page = Parse("<html><body><p id=\"p\">a <> b</p><input type=\"email\" name=\"e\">" +
                "<table id=\"t\" width=\"auto\"><tr><td>c</td></tr></table></body></html>");

            Assert.Equal("e", page.GetDescendants().OfType<PlainTextBox>().Single().Name);
            // A width of "auto" does not parse as a number and gives a value of 0.
            Assert.Equal(0, ((Table)page.GetElementById("t")).Width.Value);
            // The stray "<>" stays inside the paragraph's text instead of breaking the parse.
            Assert.Contains("<>", string.Join(" ", page.GetElementById("p").GetChildren().OfType<Literal>().Select(x => x.Content)));
        }

        [Fact]
        public void TitleChangingCanCancelTheChangeAndTitleChangedFollowsIt()
        {
            var page = Parse(Catalogue);
            bool cancel = true;
            int changed = 0;
            // The flag is read at the time of each assignment, so flipping it between the two
            // assignments changes the outcome.
            page.TitleChanging += (sender, e) => e.Cancel = cancel;
            page.TitleChanged += (sender, e) => changed++;

            // The cancelled assignment leaves the old title and raises no TitleChanged.
            page.Title = "Other";
            Assert.Equal("Catalogue", page.Title);
            Assert.Equal(0, changed);
            cancel = false;
            page.Title = "Other";
            Assert.Equal("Other", page.Title);
            Assert.Equal(1, changed);
        }

        /// <summary>
        /// One rule with two declarations stands in for the external sheet the page links to, so
        /// lookups that reach it can be told apart by value.
        /// </summary>
        private sealed class Sheet : Stylesheet
        {
            public override Rule[] GetRules()
            {
                return new[] { new Rule(new[] { new Style("background-color", "yellow"), new Style("color", "green") }) };
            }
        }

        [Fact]
        public void StyleComesInlineThenFromThePageStylesheetThenFromTheOwner()
        {
            var page = Parse(Catalogue);
            Link requested = null;
            page.ExternalStylesheetRequest += (sender, e) =>
            {
                requested = page.GetReferences().Single().Link;
                e.SetResult(new Sheet());
            };

            // Main's own inline style answers first, and inner gets blue from its enclosing
            // paragraph's inline style.
            Assert.Equal("red", page.GetElementById("main").GetStyle(Element.Color).Value);
            Assert.Equal("blue", page.GetElementById("inner").GetStyle(Element.Color).Value);
            // Neither colour lookup needed the external sheet, so no request has been raised yet.
            Assert.Null(requested);
            // Inner has no inline background, so the page's external stylesheet is requested on
            // demand and supplies yellow. The handler records which reference link the request
            // concerned.
            Assert.Equal("yellow", page.GetElementById("inner").GetStyle(Element.BackgroundColor).Value);
            Assert.Equal("style.css", requested.Location);
            // The table's bgcolor attribute answers before the stylesheet's yellow.
            Assert.Equal("#ffffff", page.GetElementById("grid").GetStyle(Element.BackgroundColor).Value);
            Assert.Equal("green", page.GetElementById("cover").GetStyle(Element.Color).Value);

            var unanswered = Parse(Catalogue);
            // With no handler attached, nothing supplies the sheet and the lookup gives null.
            Assert.Null(unanswered.GetElementById("cover").GetStyle(Element.Color));
            unanswered.ExternalStylesheetRequest += (sender, e) => e.SetResult(new Sheet());
            // Attaching a handler afterwards still works, so an unanswered request is not
            // remembered as an empty sheet.
            Assert.Equal("green", unanswered.GetElementById("cover").GetStyle(Element.Color).Value);
        }

        /// <summary>
        /// A resource whose method is PUT, used to show that GetResourceData rejects methods it
        /// does not handle.
        /// </summary>
        private sealed class Put : IResourceable
        {
            public string Location { get { return "x"; } }
            public string Method { get { return "PUT"; } }
            public string Encoding { get { return null; } }
            public Stream OpenRequestStream() { return new MemoryStream(); }
        }

        /// <summary>
        /// A small web site: each answer is a page whose title tells what the request carried.
        /// </summary>
        private static void Serve(HttpListener listener)
        {
            // Stopping the listener ends the loop. GetContext then throws, and the catch returns
            // to finish the thread.
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
                byte[] data;
                var type = "text/html";
                switch (request.Url.AbsolutePath)
                {
                    case "/index.html":
                        // The cookie's path is "/", so the browser must send it to /sub/ pages as
                        // well.
                        context.Response.AppendCookie(new Cookie("sid", "42", "/"));
                        data = Encoding.UTF8.GetBytes(Catalogue);
                        break;
                    case "/cover.png":
                        data = new byte[] { 137, 80, 78, 71 };
                        type = "image/png";
                        break;
                    default:
                        // Url.Query carries its leading "?" and is empty when there is none, which
                        // is why the expected titles contain double or triple spaces. For example,
                        // a GET of /sub/page2.html with no query or body gives "GET
                        // /sub/page2.html" followed by three spaces and "cookie=sid=42".
                        var title = request.HttpMethod + " " + request.Url.AbsolutePath + " " + request.Url.Query + " " + body +
                            " cookie=" + request.Headers["Cookie"];
                        data = Encoding.UTF8.GetBytes("<html><head><title>" + title + "</title></head><body></body></html>");
                        break;
                }
                context.Response.ContentType = type;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        [Fact]
        public void BrowserNavigatesFollowsSubmitsAndKeepsCookies()
        {
            var root = "http://127.0.0.1:" + Server.FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            // A background thread cannot keep the test process alive if Stop is never reached.
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            try
            {
                var browser = new Browser();
                browser.NavigateTo(root + "index.html");
                var page = browser.GetUnderlyingPage();
                Assert.Equal("Catalogue", page.Title);

                var found = browser.Submit(page.GetFormById("search"));
                // The query holds only the text, password and hidden fields. The unchecked
                // checkbox and the submit input add nothing, and the space in "x y" is encoded as
                // %20.
                Assert.Equal("GET /search ?q=x%20y&p=pw&h=1  cookie=sid=42", found.Title);
                var posted = browser.SubmitAs<Page>(page.GetFormById("send"));
                // A POST puts the fields in the body, with the "&" of "a&b" encoded. The query
                // part is empty, giving the double space.
                Assert.Equal("POST /post  note=a%26b cookie=sid=42", posted.Title);

                var image = browser.GetResourceData((IResourceable)page.GetElementById("cover"));
                Assert.Equal(4, image.Size);
                // The served content type is image/png, so the data counts as a binary stream.
                Assert.True(image.IsBinaryStream());
                using (var stream = image.OpenStream())
                    Assert.Equal(80, new BinaryReader(stream).ReadBytes(4)[1]);
                Assert.Throws<NotSupportedException>(() => browser.GetResourceData(new Put()));

                browser.GetInterface().Follow(page.GetLinks().Single());
                // The link's relative target is resolved against /index.html, giving
                // /sub/page2.html, and the cookie set by the first page is still sent.
                Assert.Equal("GET /sub/page2.html   cookie=sid=42", browser.GetUnderlyingPage().Title);
                // Relative locations now resolve against the current page: "../cover.png" from
                // /sub/page2.html reaches /cover.png and its four bytes.
                Assert.Equal(4, browser.GetResourceData("../cover.png").Size);
            }
            finally
            {
                // Stopping the listener makes GetContext throw in Serve, which ends that thread.
                listener.Stop();
            }
        }
    }
}
