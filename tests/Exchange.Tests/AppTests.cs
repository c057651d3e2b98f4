/*
 * xUnit tests that drive the App through Host.Run commands and check either the printed screen
 * text or what the server recorded. Through IAsyncLifetime, xUnit calls InitializeAsync before
 * each test and DisposeAsync after it, so every test gets a fresh server and data copy, and that
 * copy is deleted at the end. Tests change prices or history by rewriting that copy between
 * commands. Device registration happens without any command, so tests that check it first poll
 * WaitForDevice.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using AndroidHost;
using Xunit;

namespace Exchange.Tests;

/// <summary>
/// Each test starts the rates server stand-in on a free port with its own copy of the data file,
/// then the real App in the Android host stand-in, and uses a feature as a user would.
/// </summary>
public class AppTests : IAsyncLifetime
{
    /// <summary>
    /// GetTempFileName already creates an empty file, which is why the copy in InitializeAsync
    /// passes overwrite true.
    /// </summary>
    readonly string _data = Path.GetTempFileName();
    RatesServer.RatesServer _server = null!;
    string _url = "";

    public async Task InitializeAsync()
    {
        File.Copy("rates.json", _data, true);
        // Port 0 makes the OS choose a free port. The bound address can only be read back from
        // App.Urls after StartAsync has finished.
        _server = new RatesServer.RatesServer(new[] { "--urls", "http://127.0.0.1:0", "--data", _data });
        await _server.App.StartAsync();
        _url = _server.App.Urls.First();
    }

    public async Task DisposeAsync()
    {
        await _server.App.StopAsync();
        File.Delete(_data);
    }

    /// <summary>
    /// Polls up to 100 times at 100 ms, about ten seconds. On a timeout it just returns, and the
    /// caller's Assert.Single then fails.
    /// </summary>
    void WaitForDevice()
    {
        for (var i = 0; i < 100 && _server.Devices.Count == 0; i++)
            Thread.Sleep(100);
    }

    /// <summary>
    /// Changes Buy on the first entry of Currencies in this test's copy.
    /// </summary>
    void SetDollarBuy(decimal buy) => EditData(data => data["Currencies"]![0]!["Buy"] = buy);

    void EditData(Action<JsonNode> edit)
    {
        var data = JsonNode.Parse(File.ReadAllText(_data))!;
        edit(data);
        File.WriteAllText(_data, data.ToJsonString());
    }

    [Fact]
    public void StartShowsTheTabbedPageWithItsToolbar()
    {
        // Host sets static state on App and Device. These tests therefore rely on xUnit running
        // one class's tests one at a time.
        var screen = new Host(_url).Run("show");
        Assert.StartsWith("== SYP. Exchange Rate ==", screen);
        Assert.Contains("tabs: [1 العملات]", screen);
        Assert.Contains("toolbar: 1 تحديث  2 FB  3 تحديث التطبيق  4 سياسة الخصوصية  5 حول التطبيق", screen);
    }

    [Fact]
    public async Task PricesShowAndTheOfflineMessageWhenTheServerIsGone()
    {
        var host = new Host(_url);
        var screen = host.Run("show");
        foreach (var text in new[] { "شراء دولار", "12950.00", "12800.00", "1.17%", "-0.38%", "مبيع يورو", "14200.00", "0.71%", "الأسعار وسطية" })
            Assert.Contains(text, screen);
        // The expected time is turned into local time and a 12-hour format with the AM/PM marker,
        // to match how the screen shows the last update.
        var lastUpdate = new DateTime(2026, 12, 23, 9, 30, 0, DateTimeKind.Utc).ToLocalTime();
        Assert.Contains("اخر تحديث " + lastUpdate.ToString("yyyy/MM/dd hh:mm tt"), screen);
        Assert.DoesNotContain("تأكد من الاتصال بالانترنت.", screen);

        // With the server stopped, the refresh behind the first toolbar item fails, and that
        // failure brings up the offline message.
        await _server.App.StopAsync();
        Assert.Contains("تأكد من الاتصال بالانترنت.", host.Run("tap 1"));
    }

    [Theory]
    [InlineData("tap 1")]
    [InlineData("resume")]
    public void RefreshAndResumeShowChangedPrices(string command)
    {
        var host = new Host(_url);
        host.Run("show");
        // The price is edited only after the first screen. The new value can therefore only come
        // from the refresh or resume the command triggers.
        SetDollarBuy(13005);
        Assert.Contains("13005.00", host.Run(command));
    }

    [Fact]
    public void AboutShowsTheVersion()
    {
        var screen = new Host(_url).Run("tap 5");
        Assert.StartsWith("== حول التطبيق ==", screen);
        Assert.Matches(@"Version \d+\.\d+", screen);
    }

    [Fact]
    public void PolicyOpensAndBackReturns()
    {
        var host = new Host(_url);
        Assert.Contains("Privacy Policy", host.Run("tap 4"));
        Assert.StartsWith("== SYP. Exchange Rate ==", host.Run("back"));
    }

    [Fact]
    public void FacebookFallsBackToTheWebPage()
    {
        Assert.StartsWith("open: https://www.facebook.com/ratesapp.example", new Host(_url).Run("tap 2"));
    }

    [Fact]
    public void UpdateOpensTheStoreListing()
    {
        Assert.StartsWith("open: https://play.google.com/store/apps/details?id=com.example.ratesapp", new Host(_url).Run("tap 3"));
    }

    [Fact]
    public void ChartsTabShowsTheLastMonthsChangesAndRefreshes()
    {
        var host = new Host(_url);
        var screen = host.Run("tab 2");
        Assert.Contains("tabs: 1 العملات  [2 المخططات]", screen);
        // Each \S+ stands for a date that depends on today, so only the values and their order are
        // checked.
        Assert.Matches(@"series 1: \S+ 12700, \S+ 12800, \S+ 12950\n", screen);
        Assert.Matches(@"series 2: \S+ 13900, \S+ 14020, \S+ 14020\n", screen);
        Assert.Matches(@"series 3: \S+ 12900, \S+ 13150, \S+ 13100\n", screen);
        Assert.Matches(@"series 4: \S+ 14050, \S+ 14100, \S+ 14200\n", screen);

        // DaysAgo 0 dates the change now, so it falls inside the last month and is ordered last,
        // appearing at the end of series 1 after the refresh.
        EditData(data => data["Changes"]!.AsArray().Add(new JsonObject { ["Id"] = 8, ["CurrencyId"] = 0, ["DaysAgo"] = 0, ["Buy"] = 13005, ["Sell"] = 13200 }));
        Assert.Matches(@"series 1: \S+ 12700, \S+ 12800, \S+ 12950, \S+ 13005\n", host.Run("tap 1"));
    }

    [Fact]
    public void StartRegistersTheDeviceWithItsCountry()
    {
        var host = new Host(_url);
        WaitForDevice();
        var device = Assert.Single(_server.Devices);
        Assert.Equal("SY", (string?)device["Country"]);
        Assert.Equal(host.Token, (string?)device["Token"]);
        Assert.Equal("Android", (string?)device["DeviceType"]);
    }

    [Fact]
    public void ARefreshedTokenIsSent()
    {
        var host = new Host(_url);
        WaitForDevice();
        host.Run("token");
        // Assert.Single also shows that starting the app sent nothing to AddToken; only the
        // refreshed token arrives.
        Assert.Equal(host.Token, Assert.Single(_server.Tokens));
    }

    [Fact]
    public void AFailedLookupRegistersWithNoCountry()
    {
        // Nothing is expected to listen on port 1, so the IP lookup fails and the device is
        // registered with "n/a" as its country.
        new Host(_url, "http://127.0.0.1:1");
        WaitForDevice();
        Assert.Equal("n/a", (string?)Assert.Single(_server.Devices)["Country"]);
    }
}
