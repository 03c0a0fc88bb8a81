/*
 * Runs end-to-end checks against the live site. The Site fixture starts start.sh on port 8090 once
 * for the test class, waits until the home page answers and stops it at the end. Tests act through
 * Browser objects, each with its own session cookie, and assert on page text, redirect targets and
 * saved picture files. Names and details carry fresh GUIDs so they don't clash with rows left in
 * the shared database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Starts the web site with its start command for the tests, and stops it when they end.
public class Site : IDisposable
{
    /// <summary>
    /// The port must match the PORT value handed to the start script below.
    /// </summary>
    public const string Address = "http://127.0.0.1:8090/";
    readonly Process start;

    public Site()
    {
        // Four folders up from the test output folder, the same root that the picture-file checks
        // use.
        string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../start.sh"));
        start = Process.Start(new ProcessStartInfo("bash", script) { Environment = { ["PORT"] = "8090" } });
        var client = new HttpClient();
        for (int tries = 0; ; tries++)
        {
            // An error or non-success status is swallowed while tries is 0 to 119, with a
            // one-second pause; the failure on try 120 escapes, so the fixture gives up after
            // about two minutes.
            try { client.GetAsync(Address).Result.EnsureSuccessStatusCode(); return; }
            catch (Exception) when (tries < 120) { Thread.Sleep(1000); }
        }
    }

    public void Dispose()
    {
        // Sends SIGTERM to the bash process running the script, then waits for it to end.
        Process.Start("kill", "-TERM " + start.Id).WaitForExit();
        start.WaitForExit();
    }
}

/// <summary>
/// xUnit builds one Site for all tests in this class, so the site starts once.
/// </summary>
public class SiteTests : IClassFixture<Site>
{
    // A browser of its own: its own session cookie, and redirects left to the test to read.
    class Browser
    {
        /// <summary>
        /// Without automatic redirects a 302 comes back as is, so tests can read its Location; the
        /// handler's cookie store keeps this browser's session apart.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Site.Address) };
        public HttpResponseMessage Get(string path) { return client.GetAsync(path).Result; }
        public HttpResponseMessage Post(string path, HttpContent content) { return client.PostAsync(path, content).Result; }
        public HttpResponseMessage Post(string path, Dictionary<string, string> form) { return Post(path, new FormUrlEncodedContent(form)); }
    }

    static string Text(HttpResponseMessage response) { return response.Content.ReadAsStringAsync().Result; }

    [Fact]
    public void InformationScreensOpen()
    {
        var browser = new Browser();
        Assert.Contains("Mehndi designs", Text(browser.Get("")));
        // Each Home screen must show a heading with its own name.
        foreach (string screen in new[] { "About", "Designs", "Contact", "Mehndi", "Barat", "Walima", "Detail1", "Detail2", "Detail3", "DelComment" })
            Assert.Contains("<h2>" + screen + "</h2>", Text(browser.Get("Home/" + screen)));
        Assert.Contains("<h2>User</h2>", Text(browser.Get("User/Index")));
        Assert.Contains("<h2>Search</h2>", Text(browser.Get("User/Search")));
    }

    static Dictionary<string, string> Form(params string[] pairs)
    {
        var form = new Dictionary<string, string>();
        // Arguments alternate name and value: Form("Name", "a", "Password", "pw") gives two
        // fields; an odd count fails on the last name, and a repeated name keeps its last value.
        for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
        return form;
    }

    [Fact]
    public void SignUpLogInAndLogOut()
    {
        var browser = new Browser();
        string name = "user" + Guid.NewGuid().ToString("N");
        // Sign-up and a wrong password both leave the visitor on a page offering Log in.
        Assert.Contains("Log in", Text(browser.Post("Home/SignUp1", Form("Name", name, "Password", "pw"))));
        Assert.Contains("Log in", Text(browser.Post("Home/LogIn1", Form("Name", name, "Password", "wrong"))));
        Assert.Contains("Welcome " + name, Text(browser.Post("Home/LogIn1", Form("Name", name, "Password", "pw"))));
        // After logout the page offers Sign up again and About no longer shows the name.
        Assert.Contains("Sign up", Text(browser.Get("Home/Logout")));
        Assert.DoesNotContain(name, Text(browser.Get("Home/About")));
    }

    [Fact]
    public void VerifyTellsWhetherANameIsRegistered()
    {
        // admin exists from the seed in DataEntities3; the body is the bare word true or false.
        Assert.Equal("true", Text(new Browser().Get("Home/Verify?Name=admin")));
        Assert.Equal("false", Text(new Browser().Get("Home/Verify?Name=" + Guid.NewGuid())));
    }

    [Fact]
    public void AdminLogInGoesToTheAdminSide()
    {
        var admin = new Browser();
        var response = admin.Post("Home/LogIn1", Form("Name", "admin", "Password", "admin"));
        // The admin login answers with a redirect to the admin side rather than a page.
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("/Admin/Index", response.Headers.Location.OriginalString);
        admin.Get("Home/Logout");
        // Once logged out, the same browser is sent from the admin page back to the login screen.
        Assert.Equal("/Home/LogIn", admin.Get("Admin/Index").Headers.Location.OriginalString);
    }

    // As the admin: uploads a picture, then stores a design with it; returns the picture's name and the Show screen.
    static (string picture, string show) AddDesign(Browser admin, string detail, int price)
    {
        // Logs in on every call, so the browser need not be logged in already.
        admin.Post("Home/LogIn1", Form("Name", "admin", "Password", "admin"));
        string picture = "pic" + Guid.NewGuid().ToString("N") + ".png";
        var upload = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 137, 80, 78, 71 }), "file", picture } };
        Assert.Contains(picture, Text(admin.Post("Admin/AddMehndi2", upload)));
        // Images carries the uploaded picture's name, which ties the new design to it.
        return (picture, Text(admin.Post("Admin/AddMehndi1", Form("Detail", detail, "Price", price.ToString(), "Images", picture))));
    }

    // The design's id, from its Comment link on PicShow.
    static string DesignId(Browser browser, string detail)
    {
        // Matches the detail text, then anything up to the first question mark, then ?MId= and
        // digits, and captures the digits: for text ending in Comment?MId=42 it returns 42.
        return Regex.Match(Text(browser.Get("Home/PicShow")), detail + "[^?]*\\?MId=(\\d+)").Groups[1].Value;
    }

    [Fact]
    public void AdminPagesNeedAnAdminSession()
    {
        // A fresh browser has no session, so each admin page and each form post must redirect to
        // the login screen.
        foreach (string page in new[] { "Admin/Index", "Admin/Add" })
            Assert.Equal("/Home/LogIn", new Browser().Get(page).Headers.Location.OriginalString);
        foreach (string action in new[] { "Admin/AddMehndi1", "Admin/AddMehndi2", "Admin/Delete1" })
            Assert.Equal("/Home/LogIn", new Browser().Post(action, Form("Id", "1", "Detail", "d", "Price", "1")).Headers.Location.OriginalString);
    }

    [Fact]
    public void AddDesignStoresItAndItsPicture()
    {
        string detail = "add " + Guid.NewGuid();
        var admin = new Browser();
        var (picture, show) = AddDesign(admin, detail, 4321);
        Assert.Contains("Detail: " + detail, show);
        Assert.Contains("Price: 4321", show);
        // The upload must be saved under src/Files with its own name.
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "../../../../src/Files", picture)));
        var page = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 60 }), "file", picture + ".aspx" } };
        admin.Post("Admin/AddMehndi2", page);
        // A picture name with .aspx appended must be refused and never written to disk.
        Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, "../../../../src/Files", picture + ".aspx")));
    }

    [Fact]
    public void PicShowAndSearchFindTheDesign()
    {
        var browser = new Browser();
        string detail = "find " + Guid.NewGuid();
        // A large random price makes it unlikely that another design shares it, so the search
        // should hit this one.
        int price = new Random().Next(100000, int.MaxValue);
        string picture = AddDesign(browser, detail, price).picture;
        // The picture's img tag must be followed by the detail paragraph with no other tag between
        // them.
        Assert.Matches("src=\"/Files/" + picture + "\"[^<]*<p>Detail: " + detail, Text(browser.Get("Home/PicShow")));
        string found = Text(browser.Post("Home/Search1", Form("Price", price.ToString())));
        Assert.Contains("Detail: " + detail, found);
        Assert.Contains("/Files/" + picture, found);
        // A negative price sends the browser back to the search screen.
        Assert.Equal("/Home/Search", browser.Post("Home/Search1", Form("Price", "-1")).Headers.Location.OriginalString);
    }

    [Fact]
    public void DeleteRemovesTheDesign()
    {
        var browser = new Browser();
        string detail = "delete " + Guid.NewGuid();
        AddDesign(browser, detail, 55);
        string id = DesignId(browser, detail);
        Assert.Equal("/Admin", browser.Post("Admin/Delete1", Form("Id", id)).Headers.Location.OriginalString);
        Assert.DoesNotContain(detail, Text(browser.Get("Home/PicShow")));
        // With id 0 the Delete screen is shown again rather than a redirect.
        Assert.Contains("<h2>Delete</h2>", Text(browser.Post("Admin/Delete1", Form("Id", "0"))));
    }

    [Fact]
    public void LoggedInUserCommentsOnADesign()
    {
        string detail = "comment " + Guid.NewGuid();
        var browser = new Browser();
        AddDesign(browser, detail, 77);
        string id = DesignId(browser, detail);
        string name = "user" + Guid.NewGuid().ToString("N");
        var user = new Browser();
        user.Post("Home/SignUp1", Form("Name", name, "Password", "pw"));
        user.Post("Home/LogIn1", Form("Name", name, "Password", "pw"));
        // The comment form must carry the design's id as a field value.
        Assert.Contains("value=\"" + id + "\"", Text(user.Get("Home/Comment?MId=" + id)));
        // Posting the comment as a logged-in user redirects to About.
        Assert.Equal("/Home/About", user.Post("Home/AddComment", Form("MId", id, "Comment1", "lovely")).Headers.Location.OriginalString);
    }
}
