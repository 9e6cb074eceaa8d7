// Stand-in for the transfer service's REST API: users and jobs from a JSON file (data.json by default), kept in memory.
using System.Text.Json;

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(args.LastOrDefault(a => a.EndsWith(".json")) ?? "data.json"));
var firms = new Dictionary<string, int>();
var app = WebApplication.Create(args);
IEnumerable<Is> Isler(HttpContext c) => data.Isler.Where(i => i.FirmaID == firms[$"{c.Request.Headers.Authorization}"]);
int Mark(HttpContext c, Is r, string durum)
{
    var i = Isler(c).FirstOrDefault(i => i.ID == r.ID && i.Durum == Is.Bekliyor);
    if (i == null)
    {
        return 0;
    }
    (i.Durum, i.Yorum, i.Fiyat) = (durum, r.Yorum, r.Fiyat);
    return 1;
}

app.Use((c, next) => c.Request.Path == "/api/Kullanici/Giris" || firms.ContainsKey($"{c.Request.Headers.Authorization}") ? next(c) : Results.Unauthorized().ExecuteAsync(c));
app.MapPost("/api/Kullanici/Giris", (Kullanici k) =>
{
    var u = data.Kullanicilar.FirstOrDefault(u => u.Email == k.Email && u.Parola == k.Parola);
    if (u == null)
    {
        return null;
    }
    var token = $"{Guid.NewGuid()}";
    firms["Bearer " + token] = u.FirmaID;
    return new { AccessToken = token, KullaniciID = $"{u.ID}", YetkiID = $"{u.YetkiID}", FirmaID = $"{u.FirmaID}" };
});
app.MapGet("/api/Is", (HttpContext c) => Isler(c).Where(i => i.Durum == Is.Bekliyor));
app.MapGet("/api/Is/{id}", (HttpContext c, int id) => Isler(c).FirstOrDefault(i => i.ID == id));
app.MapPost("/api/Is/Alindi", (HttpContext c, Is r) => Mark(c, r, "Alındı"));
app.MapPost("/api/Is/Alinamadi", (HttpContext c, Is r) => Mark(c, r, "Alınamadı"));
app.MapGet("/api/Dashboard", (HttpContext c) => Isler(c).GroupBy(i => i.Durum).Select(g => new { Aciklama = g.Key, Deger = $"{g.Count()} iş, {g.Sum(i => i.Fiyat)} TL" }));
app.MapPost("/api/Bildirim", (Bildirim b) =>
{
    Console.WriteLine($"login: {b.Platform} {b.CihazID} firma {b.FirmaID}");
    return 1;
});
app.Run();

record Data(List<Kullanici> Kullanicilar, List<Is> Isler);
record Kullanici(int ID, string Email, string Parola, int YetkiID, int FirmaID);
record Bildirim(string Platform, string CihazID, int FirmaID);
record Is(int ID, int FirmaID, string Aciklama, string TelefonNo)
{
    public const string Bekliyor = "Bekliyor";
    public string Durum { get; set; } = Bekliyor;
    public string Yorum { get; set; }
    public decimal Fiyat { get; set; }
}
