/*
 * Two tests: one checks that a currency view model derives percentage changes and up/down flags
 * from current and previous buy and sell prices, and one checks the request a REST-backed
 * repository sends. The second test serves that request itself from a local HTTP listener.
 */
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Coddee.AppBuilder;
using Coddee.Data.REST;
using Coddee.Unity;
using Exchange.Models;
using Exchange.Repositories;
using Exchange.Rest;
using Exchange.Xamarin.Components;
using Xunit;

namespace Exchange.Tests;

public class RulesTests
{
    [Fact]
    public void CurrencyViewModelWorksOutPercentagesAndFlags()
    {
        // Buy moves (210-200)/200 = 5 percent and sell (190-200)/200 = -5 percent.
        var rose = new CurrencyViewModel(new Currency { Buy = 210, PreviousBuy = 200, Sell = 190, PreviousSell = 200 });
        Assert.Equal(5m, rose.BuyPercentage);
        Assert.Equal(-5m, rose.SellPercentage);
        Assert.True(rose.IsBuyHigher && !rose.IsBuyLower);
        Assert.True(rose.IsSellLower && !rose.IsSellHigher);

        // Equal buy prices count as lower, not higher, and a zero previous sell gives a 0
        // percentage while still flagging sell as higher.
        var unchanged = new CurrencyViewModel(new Currency { Buy = 200, PreviousBuy = 200, Sell = 300, PreviousSell = 0 });
        Assert.True(unchanged.IsBuyLower && !unchanged.IsBuyHigher);
        Assert.Equal(0m, unchanged.BuyPercentage);
        Assert.Equal(0m, unchanged.SellPercentage);
        Assert.True(unchanged.IsSellHigher);
    }

    [Fact]
    public async Task RestRepositoryGetsFromControllerActionWithQuery()
    {
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:5391/dapi/");
        listener.Start();
        var builder = new ApplicationBuilder(new CoddeeUnityContainer())
            .WithREST(c => new RESTInitializerConfig("http://127.0.0.1:5391/dapi/", RestRepositories.All, true) { AddTimestampToRequests = true });
        // The call starts before the listener accepts, and is awaited only after the response is
        // written.
        var value = builder.Container.Resolve<IVariableRepository>().GetValue("note");

        var context = await listener.GetContextAsync();
        // The body is a JSON string literal, which the repository must deserialize to plain text.
        var body = Encoding.UTF8.GetBytes("\"a note\"");
        context.Response.OutputStream.Write(body);
        context.Response.Close();

        Assert.Equal("/dapi/Variable/GetValue", context.Request.Url!.AbsolutePath);
        Assert.Equal("note", context.Request.QueryString["name"]);
        // AddTimestampToRequests is expected to add this query parameter.
        Assert.NotNull(context.Request.QueryString["timestamp"]);
        Assert.Equal("a note", await value);
    }
}
