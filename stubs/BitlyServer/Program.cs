// Stand-in for bit.ly's v3 API: sign-in and URL shortening for one account, on this machine.
// Start: dotnet run --project stubs/BitlyServer -- --urls http://127.0.0.1:PORT --user U --password P
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.CreateBuilder(args).Build();
var user = app.Configuration["user"];
var password = app.Configuration["password"];
var tokens = new ConcurrentDictionary<string, bool>();
var codes = new ConcurrentDictionary<string, string>();
var lastCode = 0;

// HTTP Basic sign-in: a fresh access token as text for the one account, 401 for any other.
app.MapPost("/oauth/access_token", (HttpRequest request) =>
{
    var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
    if (user == null || password == null || request.Headers.Authorization != expected)
        return Results.Unauthorized();
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = true;
    return Results.Text(token);
});

// The short link as text: the same link for the same long URL, another for another.
app.MapGet("/v3/shorten", (HttpRequest request) =>
{
    string token = request.Query["access_token"];
    string longUrl = request.Query["longUrl"];
    Uri uri;
    if (token == null || !tokens.ContainsKey(token))
        return Results.Text("INVALID_LOGIN", statusCode: StatusCodes.Status401Unauthorized);
    if (!Uri.TryCreate(longUrl, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        return Results.Text("INVALID_URI", statusCode: StatusCodes.Status400BadRequest);
    var code = codes.GetOrAdd(longUrl, u => Interlocked.Increment(ref lastCode).ToString("x"));
    return Results.Text(request.Scheme + "://" + request.Host + "/" + code + "\n");
});

app.Run();
