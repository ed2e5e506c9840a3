// Stand-in for the game's web server: cloud saves (uploadFile.php, saves/<name>), event records
// (recordDatabase.php) and the remote settings (settings.xml). Requests are matched by the last
// segments of their path, so any prefix works. Data folder: SERVER_DATA_PATH, else ./ServerData.
using Microsoft.AspNetCore.WebUtilities;

var app = WebApplication.CreateBuilder(args).Build();

string dataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("SERVER_DATA_PATH") ?? "ServerData");
string savesPath = Path.Combine(dataPath, "saves");
string recordsPath = Path.Combine(dataPath, "records.log");
string settingsPath = Path.Combine(AppContext.BaseDirectory, "settings.xml");
Directory.CreateDirectory(savesPath);
object recordsLock = new object();

// A save's name is one plain file name: no folder part.
bool IsPlainName(string name) =>
    !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOfAny(['/', '\\', '\0']) < 0;

// The game posts forms both with and without a content type; the latter are read as url-encoded.
async Task<IFormCollection> ReadForm(HttpRequest request)
{
    if (request.HasFormContentType) { return await request.ReadFormAsync(); }
    string body = await new StreamReader(request.Body).ReadToEndAsync();
    return new FormCollection(QueryHelpers.ParseQuery(body));
}

app.MapPost("{**path}", async (string path, HttpRequest request) =>
{
    if (path.EndsWith("uploadFile.php"))
    {
        IFormCollection form = await ReadForm(request);
        string name = form["filename"].ToString();
        IFormFile file = form.Files["file"];
        if (!IsPlainName(name) || file == null) { return Results.BadRequest("filename and file are needed"); }
        using (FileStream target = File.Create(Path.Combine(savesPath, name))) { await file.CopyToAsync(target); }
        app.Logger.LogInformation("saved {Name} ({Length} bytes)", name, file.Length);
        return Results.Text("OK");
    }
    if (path.EndsWith("recordDatabase.php"))
    {
        IFormCollection form = await ReadForm(request);
        var fields = form.ToDictionary(f => f.Key, f => f.Value.ToString());
        // The game leaves these two for the server to fill.
        if (fields.GetValueOrDefault("ip", "") == "") { fields["ip"] = request.HttpContext.Connection.RemoteIpAddress?.ToString() ?? ""; }
        if (fields.GetValueOrDefault("date", "") == "") { fields["date"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"); }
        string line = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
        lock (recordsLock) { File.AppendAllText(recordsPath, line + "\n"); }
        return Results.Text("OK");
    }
    return Results.NotFound();
});

app.MapGet("{**path}", (string path) =>
{
    string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
    if (segments.Length >= 2 && segments[^2] == "saves")
    {
        string name = segments[^1];
        string file = Path.Combine(savesPath, name);
        if (!IsPlainName(name) || !File.Exists(file)) { return Results.NotFound(); }
        return Results.Bytes(File.ReadAllBytes(file), "application/octet-stream");
    }
    if (segments.Length >= 1 && segments[^1] == "settings.xml")
    {
        return Results.Text(File.ReadAllText(settingsPath), "application/xml");
    }
    return Results.NotFound();
});

app.Run();
