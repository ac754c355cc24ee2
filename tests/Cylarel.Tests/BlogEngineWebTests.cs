/*
 * Starts the example's blog server on a free local port for each test instance and sends old blog
 * URLs to it without following redirects. Each URL must either redirect with 302 to the expected
 * Location or pass through with 404 and no Location. xUnit builds one instance per test, so each
 * test gets its own server, and Dispose shuts it down.
 */
namespace Cylarel.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using Cylarel.Examples;
    using Xunit;

    /// <summary>
    ///   Runs old-blog URLs through the redirect module on ASP.NET, hosted by the example's server on 127.0.0.1.
    /// </summary>
    public class BlogEngineWebTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the port is already chosen when
        /// the server is built below.
        /// </summary>
        private readonly int _port = ServiceHosting.FreePort();
        private readonly BlogServer _server;

        public BlogEngineWebTests()
        {
            // The site folder is resolved under the test assembly's base directory, not the
            // current working directory.
            _server = new BlogServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"), _port);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private void AssertRedirect(string oldUrl, string newUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + _port + oldUrl);
            // Redirects are not followed, so the 302 response itself, with its Location header,
            // reaches the assertions.
            request.AllowAutoRedirect = false;

            HttpWebResponse response;
            // GetResponse throws WebException for error statuses such as 404. The response on the
            // exception is used instead, so redirects and pass-throughs are checked the same way.
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = (HttpWebResponse)ex.Response;
            }

            using (response)
            {
                // A null newUrl means no redirect is expected: the status must be 404 and, on the
                // next line, the Location header must be absent.
                Assert.Equal(newUrl == null ? HttpStatusCode.NotFound : HttpStatusCode.Found, response.StatusCode);
                Assert.Equal(newUrl, response.Headers["Location"]);
            }
        }

        [Fact]
        public void OldUrlsRedirectToTheNewBlogsAndOthersPassThrough()
        {
            AssertRedirect("/archive/2007/03/14/my-first-post.aspx", "/post/my-first-post.aspx");
            AssertRedirect("/archive/2007/05/02/notes-on-c_2300_-2.0.aspx", "/post/notes-on-csharp.aspx");
            // This URL differs from the one above in a single path segment and must not match, so
            // it falls through to 404.
            AssertRedirect("/archive/2007/05/03/notes-on-c_2300_-2.0.aspx", null);
            AssertRedirect("/pages/About-Me.aspx", "/page/about-me.aspx");
            AssertRedirect("/archive/2007/03.aspx", "/2007/03/default.aspx");
            AssertRedirect("/archive/2007/03/14.aspx", "/2007/03/14/default.aspx");
            // Tag URLs map in different ways: Programming becomes a category page, CSharp becomes
            // a tag query, and Hidden is not redirected.
            AssertRedirect("/archive/tags/Programming/default.aspx", "/category/Programming.aspx");
            AssertRedirect("/archive/tags/CSharp/default.aspx", "/?tag=/CSharp");
            AssertRedirect("/archive/tags/Hidden/default.aspx", null);
            AssertRedirect("/rss.aspx", "/syndication.axd?format=rss");
            // Query-string tags on the feed URL must become a category identifier on the new feed
            // URL.
            AssertRedirect("/atom.aspx?Tags=programming&AndTags=1", "/syndication.axd?format=atom&category=6f1c9d2e-3b7a-4c55-9e1b-2d4f8a7c0b11");
            AssertRedirect("/welcome.html", null);
        }
    }
}
