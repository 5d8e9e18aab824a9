// Stand-in for the customer's Codex server: registration, licence, projects, project items and the
// log file. Start: dotnet run --project stubs/CodexServer -- --urls http://127.0.0.1:PORT
// Everything it receives is kept in the folder of env var CODEXSERVER_DATA (default: CodexServer in
// the temp folder): registrations/<device id>.json, items/<PrjNr>/<time>/ (item.json and the photo or
// voice bytes), logs/. The projects it serves are those in projects.json there, a file edited by
// hand: [{"Id":1,"PrjNr":"1042","Suchbegriff":"Neubau Halle 3","Reparatur":false}].
// Like every licence server stand-in here it never grants a licence: Active is always false.
using System.Text.Json;

string dataFolder = Environment.GetEnvironmentVariable("CODEXSERVER_DATA");
if (string.IsNullOrEmpty(dataFolder))
    dataFolder = Path.Combine(Path.GetTempPath(), "CodexServer");
string projectsFile = Path.Combine(dataFolder, "projects.json");
Directory.CreateDirectory(dataFolder);
if (!File.Exists(projectsFile))
    File.WriteAllText(projectsFile, "[]");
var jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web) { WriteIndented = true };

string Folder(params string[] parts)
{
    string dir = Path.Combine(new[] { dataFolder }.Concat(parts).ToArray());
    Directory.CreateDirectory(dir);
    return dir;
}
string Stamp() => $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{Guid.NewGuid().ToString("N")[..6]}";
List<Projekt> Projects() => JsonSerializer.Deserialize<List<Projekt>>(File.ReadAllText(projectsFile), jsonOptions) ?? new List<Projekt>();

// The licence answer tells what the server holds for the device.
object Status(Guid device)
{
    string file = Path.Combine(Folder("registrations"), device + ".json");
    if (!File.Exists(file))
        return new { Active = false, Info = $"Für dieses Gerät ({device}) liegt keine Registrierung vor." };
    var r = JsonSerializer.Deserialize<Registrierung>(File.ReadAllText(file), jsonOptions);
    return new { Active = false, Info = $"Registrierung vom {r.Eingang:dd.MM.yyyy HH:mm} für {r.Firma}, {r.Ort} ({r.Mail}) liegt vor und wird geprüft. Das Gerät ist noch nicht freigeschaltet." };
}

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

app.MapGet("/api/ping", () => "ok");

app.MapPost("/api/registrierung", (Registrierung r) =>
{
    if (string.IsNullOrWhiteSpace(r.Firma) || string.IsNullOrWhiteSpace(r.Ort) || string.IsNullOrWhiteSpace(r.Mail) || !r.Mail.Contains('@') || r.DeviceId == Guid.Empty)
        return Results.Text("Firma, Ort, E-Mail und Gerätekennung werden benötigt.", statusCode: 400);
    File.WriteAllText(Path.Combine(Folder("registrations"), r.DeviceId + ".json"), JsonSerializer.Serialize(r with { Eingang = DateTime.Now }, jsonOptions));
    return Results.Ok(Status(r.DeviceId));
});

app.MapGet("/api/lizenz/{device:guid}", (Guid device) => Results.Ok(Status(device)));

app.MapGet("/api/projekte", () => Results.Ok(Projects()));

app.MapPost("/api/projektitem", (Item item) =>
{
    if ((item.Data == null || item.Data.Length == 0) && (item.VoicenoteData == null || item.VoicenoteData.Length == 0))
        return Results.Text("Keine Daten empfangen.", statusCode: 400);
    if (!Projects().Any(p => p.PrjNr == item.ProjektNr))
        return Results.Text($"Unbekannte Projektnummer: {item.ProjektNr}", statusCode: 400);
    string dir = Folder("items", string.Concat(item.ProjektNr.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)), Stamp());
    if (item.Data?.Length > 0)
        File.WriteAllBytes(Path.Combine(dir, item.Itemtype == 0 ? "photo.jpg" : "voicememo.wav"), item.Data);
    if (item.VoicenoteData?.Length > 0)
        File.WriteAllBytes(Path.Combine(dir, "voicenote.wav"), item.VoicenoteData);
    File.WriteAllText(Path.Combine(dir, "item.json"), JsonSerializer.Serialize(item with { Data = null, VoicenoteData = null }, jsonOptions));
    return Results.Text("");
});

app.MapPost("/api/logfile", async (HttpRequest request) =>
{
    using var body = new MemoryStream();
    await request.Body.CopyToAsync(body);
    if (body.Length == 0)
        return Results.Text("Keine Daten empfangen.", statusCode: 400);
    File.WriteAllBytes(Path.Combine(Folder("logs"), Stamp() + ".log"), body.ToArray());
    return Results.Text("");
});

app.Run();

record Registrierung(string Firma, string Ort, string Mail, Guid DeviceId, DateTime? Eingang);
record Projekt(long Id, string PrjNr, string Suchbegriff, bool? Reparatur);
record Point(decimal Latitude, decimal Longitude);
// Itemtype as the app's enum sends it: 0 Image, 1 Voicememo.
record Item(string Textnote, int Itemtype, byte[] Data, Point Location, DateTime Creationtime, bool Repair, string ProjektNr, byte[] VoicenoteData);
