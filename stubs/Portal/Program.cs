// A stand-in of the game's web portal (a WordPress REST service): the game's three calls, for the users in
// users.json, whose changes last while it runs. It listens on PORTAL_URL (default http://localhost:5080).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

var url = Environment.GetEnvironmentVariable("PORTAL_URL") ?? "http://localhost:5080";
var portal = PortalServer.Create(url, Path.Combine(AppContext.BaseDirectory, "users.json"));
portal.Start();
Console.WriteLine("Portal stand-in listening on " + string.Join(", ", portal.Urls));
portal.WaitForShutdown();

public record PortalUser(string email, string password, string display_name, bool[] purchased_items)
{
    public int coin_balance { get; set; }
}

public static class PortalServer
{
    const int Items = 22;

    public static WebApplication Create(string url, string usersFile)
    {
        var users = JsonSerializer.Deserialize<List<PortalUser>>(File.ReadAllText(usersFile));
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        app.Urls.Add(url);
        PortalUser Find(IFormCollection form) => users.FirstOrDefault(u => u.email == form["email"]);
        IResult Fail(int status, string message) => Results.Json(new { status = "error", message }, statusCode: status);

        app.MapPost("/wp-json/wccp/v1/login", (IFormCollection form) =>
        {
            lock (users)
            {
                string email = form["email"], password = form["password"];
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) return Fail(200, "Email and password are required.");
                var user = Find(form);
                if (user == null) return Fail(200, "Unknown email address.");
                if (user.password != password) return Fail(200, "Incorrect password.");
                return Results.Json(new
                {
                    status = "success", message = "Logged in.", user.email, user.display_name, user.coin_balance, user.purchased_items
                });
            }
        }).DisableAntiforgery();

        app.MapPost("/wp-json/wccp/v1/update-coins", (IFormCollection form) =>
        {
            lock (users)
            {
                var user = Find(form);
                if (user == null) return Fail(404, "Unknown email address.");
                if (!int.TryParse(form["new_balance"], out int balance)) return Fail(400, "new_balance must be a whole number.");
                user.coin_balance = balance;
                return Results.Json(new { status = "success", user.coin_balance });
            }
        }).DisableAntiforgery();

        app.MapPost("/wp-json/wccp/v1/purchase-item", (IFormCollection form) =>
        {
            lock (users)
            {
                var user = Find(form);
                if (user == null) return Fail(404, "Unknown email address.");
                if (!int.TryParse(form["item_index"], out int item) || item < 0 || item >= Items) return Fail(400, $"item_index must be 0 to {Items - 1}.");
                user.purchased_items[item] = true;
                return Results.Json(new { status = "success", item_index = item });
            }
        }).DisableAntiforgery();
        return app;
    }
}
