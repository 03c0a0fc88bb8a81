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
}
