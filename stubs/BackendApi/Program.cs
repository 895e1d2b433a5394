// Stand-in for the app's backend API (not available here): a small ASP.NET Core server on
// 127.0.0.1 at the port of the app's setting Api:BaseUrl. It answers the app's stores from
// data.json (chains, stores, books, placements, accounts), filtering for real, and keeps the error
// logs it is sent.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;

namespace BackendApi
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Builds the server from the appsettings.json and data.json beside it.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var baseUrl = new Uri(builder.Configuration["Api:BaseUrl"]);
            builder.WebHost.UseUrls(baseUrl.GetLeftPart(UriPartial.Authority));
            var app = builder.Build();
            var data = JsonSerializer.Deserialize<StoreData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), JsonSerializerOptions.Web);
            var errorLogs = new ConcurrentQueue<JsonElement>();
            var api = app.MapGroup(baseUrl.AbsolutePath.TrimEnd('/'));

            api.MapGet("/chains", () => data.Chains);
            api.MapPost("/chains/validate", (ChainStoreValidateRequest request) =>
                data.Stores.Any(s => s.ChainCode == request.ChainCode && s.StoreNumber == request.StoreNumber));
            api.MapPost("/booksettings", (StoreFixtureTitleRequest request) =>
                from placement in data.Placements
                where placement.ChainCode == request.RetailerID
                    && int.TryParse(request.LocationID, out var storeNumber) && placement.StoreNumber == storeNumber
                    && placement.ItemNumber == request.ItemNumber
                join book in data.Books on placement.ItemNumber equals book.ItemNumber
                select new BookSetting(true, book.CoverImageUri, book.Title, placement.FixtureName, placement.SectionName,
                    placement.SubSectionName, placement.ShelfNumber, placement.Position, placement.ChainCode, request.LocationID));
            api.MapPost("/account/signin", (SignInRequest request) =>
                data.Accounts.Any(a => a.UserName == request.UserName && a.Password == request.Password));
            api.MapPost("/errorlogs", (JsonElement errorLog) => errorLogs.Enqueue(errorLog));
            api.MapGet("/errorlogs", () => errorLogs);
            return app;
        }
    }

    public record Chain(string Code, string Name);

    public record Store(string ChainCode, int StoreNumber);

    public record Book(string ItemNumber, string Title, string CoverImageUri);

    public record Placement(string ChainCode, int StoreNumber, string ItemNumber, string FixtureName, string SectionName, string SubSectionName, string ShelfNumber, string Position);

    public record Account(string UserName, string Password);

    public record StoreData(Chain[] Chains, Store[] Stores, Book[] Books, Placement[] Placements, Account[] Accounts);

    public record ChainStoreValidateRequest(string ChainCode, int StoreNumber);

    public record StoreFixtureTitleRequest(string RetailerID, string ItemNumber, string LocationID);

    public record SignInRequest(string UserName, string Password);

    public record BookSetting(bool WasBookFound, string CoverImageUri, string Title, string FixtureName, string SectionName,
        string SubSectionName, string ShelfNumber, string Position, string ChainCode, string StoreNumber);
}
