/*
 * Stand-in for the rates API server and the two country lookups (public IP, then geolocation).
 * It serves what the app's repositories call from a JSON data file: --data, by default rates.json
 * in the working directory, which `dotnet run` makes this folder. The file is read again on each
 * request, so an edit shows on the app's next refresh. A change is dated "DaysAgo" days before now.
 * Devices and tokens sent to it are kept and printed.
 */
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

namespace RatesServer;

public class RatesServer
{
    public List<JsonObject> Devices { get; } = new();
    public List<string> Tokens { get; } = new();
    public WebApplication App { get; }

    public RatesServer(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var dataFile = builder.Configuration["data"] ?? "rates.json";
        JsonNode Data() => JsonNode.Parse(File.ReadAllText(dataFile))!;
        Data();
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        App = builder.Build();

        App.MapGet("/dapi/Currency/GetItems", () => Results.Json(Data()["Currencies"]));
        App.MapGet("/dapi/Currency/GetLastUpdate", () => Results.Json(Data()["LastUpdate"]));
        App.MapGet("/dapi/Variable/GetValue", (string name) => Results.Json(Data()["Variables"]?[name]));
        App.MapGet("/dapi/CurrencyChange/GetLastMonthCurrencyChange", (int currencyId) =>
        {
            var now = DateTime.UtcNow;
            return Results.Json(Data()["Changes"]!.AsArray()
                .Where(e => (int)e!["CurrencyId"]! == currencyId)
                .Select(e => new { Id = (int)e!["Id"]!, Buy = (decimal)e["Buy"]!, Sell = (decimal)e["Sell"]!, ChangedAt = now.AddDays(-(double)e["DaysAgo"]!) })
                .Where(e => e.ChangedAt >= now.AddMonths(-1))
                .OrderBy(e => e.ChangedAt));
        });
        App.MapPost("/dapi/NotificationDevice/AddDevice", (JsonObject device) =>
        {
            Devices.Add(device);
            Console.WriteLine($"AddDevice {device.ToJsonString()}");
        });
        App.MapPost("/dapi/NotificationDevice/AddToken", ([FromBody] string token) =>
        {
            Tokens.Add(token);
            Console.WriteLine($"AddToken {token}");
        });

        App.MapGet("/ip", (HttpContext context) => Results.Json(new { ip = context.Connection.RemoteIpAddress?.ToString() }));
        App.MapGet("/geo", (string ipAddress) => Data()["Countries"]?[ipAddress] is JsonNode country
            ? Results.Json(new { location = new { country = country.GetValue<string>() } })
            : Results.NotFound());
    }

    public static void Main(string[] args) => new RatesServer(args).App.Run();
}
