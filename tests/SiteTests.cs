using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;

// Starts the web site with its start command for the tests, and stops it when they end.
public class Site : IDisposable
{
    public const string Address = "http://127.0.0.1:8090/";
    readonly Process start;

    public Site()
    {
        string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../start.sh"));
        start = Process.Start(new ProcessStartInfo("bash", script) { Environment = { ["PORT"] = "8090" } });
        var client = new HttpClient();
        for (int tries = 0; ; tries++)
        {
            try { client.GetAsync(Address).Result.EnsureSuccessStatusCode(); return; }
            catch (Exception) when (tries < 120) { Thread.Sleep(1000); }
        }
    }

    public void Dispose()
    {
        Process.Start("kill", "-TERM " + start.Id).WaitForExit();
        start.WaitForExit();
    }
}

public class SiteTests : IClassFixture<Site>
{
    // A browser of its own: its own session cookie, and redirects left to the test to read.
    class Browser
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Site.Address) };
        public HttpResponseMessage Get(string path) { return client.GetAsync(path).Result; }
        public HttpResponseMessage Post(string path, Dictionary<string, string> form) { return client.PostAsync(path, new FormUrlEncodedContent(form)).Result; }
    }

    static string Text(HttpResponseMessage response) { return response.Content.ReadAsStringAsync().Result; }

    [Fact]
    public void HomePageOpens()
    {
        var home = new Browser().Get("");
        Assert.Equal(HttpStatusCode.OK, home.StatusCode);
        Assert.Contains("Mehndi designs", Text(home));
    }

    static Dictionary<string, string> Form(params string[] pairs)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
        return form;
    }

    [Fact]
    public void SignUpLogInAndLogOut()
    {
        var browser = new Browser();
        string name = "user" + Guid.NewGuid().ToString("N");
        Assert.Contains("Log in", Text(browser.Post("Home/SignUp1", Form("Name", name, "Password", "pw"))));
        Assert.Contains("Log in", Text(browser.Post("Home/LogIn1", Form("Name", name, "Password", "wrong"))));
        Assert.Contains("Welcome " + name, Text(browser.Post("Home/LogIn1", Form("Name", name, "Password", "pw"))));
        Assert.Contains("Sign up", Text(browser.Get("Home/Logout")));
        Assert.DoesNotContain(name, Text(browser.Get("Home/About")));
    }

    [Fact]
    public void VerifyTellsWhetherANameIsRegistered()
    {
        Assert.Equal("true", Text(new Browser().Get("Home/Verify?Name=admin")));
        Assert.Equal("false", Text(new Browser().Get("Home/Verify?Name=" + Guid.NewGuid())));
    }

    [Fact]
    public void AdminLogInGoesToTheAdminSide()
    {
        var response = new Browser().Post("Home/LogIn1", Form("Name", "admin", "Password", "admin"));
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("/Admin/Index", response.Headers.Location.OriginalString);
    }
}
