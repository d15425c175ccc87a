// Stand-in for the app stores' web pages (Google Play, App Store, Microsoft Store), which can't be
// reached from here. For each app alias of apps.json (alias -> name) it serves the page that
// PromoPlugin.MarketBridge.GetMarketURL asks for on each platform, holding the app's name and icon
// URL between the markers MarketBridge cuts them out by, and the icon itself: a 128x128 PNG. An
// alias whose name is null gets a page without the markers.
// Run: dotnet run --project stubs/StoreServer -- PORT   (listens on http://127.0.0.1:PORT/)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
string host = "127.0.0.1:" + port;
var apps = JsonSerializer.Deserialize<Dictionary<string, string>>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "apps.json")));
var ios = new Regex("^/(?:([A-Za-z-]+)/)?app/([^/]+)$");
var windows = new Regex("^/(?:([A-Za-z-]+)/)?store/phoneappid/([^/]+)$");
var icon = new Regex("^/icon/([^/]+)\\.png$");

var listener = new HttpListener();
listener.Prefixes.Add("http://" + host + "/");
listener.Start();
Console.WriteLine("store server: listening on http://" + host + "/ with " + apps.Count + " apps");

while (true)
{
    HttpListenerContext ctx = listener.GetContext();
    string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
    string alias = null, page = null, type = "text/html; charset=utf-8";
    byte[] body = null;
    Match m;
    if (path == "/store/apps/details" && (alias = ctx.Request.QueryString["id"]) != null && apps.ContainsKey(alias))
        page = "<div class=\"id-app-title\" tabindex=\"0\">" + apps[alias] + "</div>\n"
             + "<img class=\"cover-image\" src=\"//" + host + "/icon/" + alias + ".png\" alt=\"Cover art\">";
    else if ((m = ios.Match(path)).Success && apps.ContainsKey(alias = m.Groups[2].Value))
        page = "<h1 itemprop=\"name\">" + apps[alias] + "</h1>\n"
             + "<div class=\"lockup product application\">\n"
             + "<img width=\"175\" height=\"175\" src-swap-high-dpi=\"http://" + host + "/icon/" + alias + ".png\" alt=\"\">\n</div>";
    else if ((m = windows.Match(path)).Success && apps.ContainsKey(alias = m.Groups[2].Value))
        page = "<meta property=\"og:image\" content=\"//" + host + "/icon/" + alias + ".png?w=150&amp;h=150&amp;q=60\">\n"
             + "<h1 id=\"page-title\" class=\"header-small m-v-n srv_title srv_microdata\" itemprop=\"name\">" + apps[alias] + "</h1>";
    else if ((m = icon.Match(path)).Success && apps.ContainsKey(alias = m.Groups[1].Value))
    {
        body = Png(128, 128, Colour(alias));
        type = "image/png";
    }
    if (page != null && apps[alias] == null)
        page = "<p>No name or icon here.</p>";
    if (page != null)
        body = Encoding.UTF8.GetBytes("<!DOCTYPE html>\n<html><head><title>" + apps[alias] + "</title></head><body>\n" + page + "\n</body></html>\n");

    ctx.Response.StatusCode = body != null ? 200 : 404;
    if (body == null) body = Encoding.UTF8.GetBytes("Not found\n");
    ctx.Response.ContentType = type;
    ctx.Response.ContentLength64 = body.Length;
    ctx.Response.OutputStream.Write(body, 0, body.Length);
    ctx.Response.Close();
    Console.WriteLine("store server: " + ctx.Response.StatusCode + " " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
}

// A colour of the alias's own, the same on every run.
static byte[] Colour(string alias)
{
    uint h = 2166136261;
    foreach (char c in alias) h = (h ^ c) * 16777619;
    return new[] { (byte)(64 + h % 160), (byte)(64 + (h >> 8) % 160), (byte)(64 + (h >> 16) % 160) };
}

// A solid-colour RGB PNG: signature, IHDR, IDAT (zlib rows, filter 0), IEND.
static byte[] Png(int w, int h, byte[] rgb)
{
    var raw = new byte[h * (1 + w * 3)];
    for (int y = 0, i = 0; y < h; y++)
    {
        raw[i++] = 0;
        for (int x = 0; x < w; x++) { raw[i++] = rgb[0]; raw[i++] = rgb[1]; raw[i++] = rgb[2]; }
    }
    var z = new MemoryStream();
    using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
    var ihdr = new byte[13];
    BE(ihdr, 0, (uint)w); BE(ihdr, 4, (uint)h);
    ihdr[8] = 8; ihdr[9] = 2; // 8 bits per sample, truecolour; compression, filter, interlace 0
    var png = new MemoryStream();
    png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
    Chunk(png, "IHDR", ihdr);
    Chunk(png, "IDAT", z.ToArray());
    Chunk(png, "IEND", new byte[0]);
    return png.ToArray();
}

static void Chunk(Stream s, string type, byte[] data)
{
    var head = new byte[8];
    BE(head, 0, (uint)data.Length);
    Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
    var crc = new byte[4];
    BE(crc, 0, Crc32(Crc32(0xFFFFFFFF, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFF);
    s.Write(head); s.Write(data); s.Write(crc);
}

// CRC-32 (polynomial 0xEDB88320) as the PNG specification gives it, bit by bit.
static uint Crc32(uint crc, byte[] b, int from, int count)
{
    for (int i = from; i < from + count; i++)
    {
        crc ^= b[i];
        for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
    }
    return crc;
}

static void BE(byte[] b, int at, uint v)
{
    b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
}
