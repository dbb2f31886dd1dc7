// Stand-in for the game's online high-score server: keeps the best score per game in memory and
// listens on 127.0.0.1 only. The game reaches it as an HTTP proxy, so requests may arrive in
// absolute form (GET http://scoreserver.example/brains/ HTTP/1.1); only the path is used.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public record ScoreEntry(string gameName, int score);

public static class ScoreServerApp
{
    // Builds the server, binds http://127.0.0.1:{port} (0 picks a free port) and starts it;
    // the bound address is in app.Urls.
    public static WebApplication Start(int port)
    {
        WebApplication app = Build(port);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static WebApplication Build(int port)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);
        WebApplication app = builder.Build();

        var entries = new List<ScoreEntry>();

        app.MapGet("/brains/", () =>
        {
            lock (entries)
            {
                return Results.Json(new { count = entries.Count, next = (string)null, previous = (string)null, results = entries.ToArray() });
            }
        });

        app.MapGet("/brains/{name}/{score:int}", (string name, int score) =>
        {
            lock (entries)
            {
                int i = entries.FindIndex(e => e.gameName == name);
                if (i < 0)
                    entries.Add(new ScoreEntry(name, score));
                else if (score > entries[i].score)
                    entries[i] = new ScoreEntry(name, score);
                return Results.Json(entries.First(e => e.gameName == name));
            }
        });

        return app;
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        WebApplication app = Start(port);
        System.Console.WriteLine("Score server listening on " + string.Join(" ", app.Urls));
        app.WaitForShutdown();
    }
}
