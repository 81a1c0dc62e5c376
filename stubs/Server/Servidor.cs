// Stand-in for the game's leaderboard and redeem servers, which are not rebuilt. It listens on 127.0.0.1 at the
// port given on its command line and answers what the game's WWW stand-in sends through the proxy that
// WWW_PROXY names. The redeem codes (code;user name;product) are read from codigos.csv beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

/// <summary>
/// Builds an in-memory ASP.NET Core app. For each track, its leaderboard keeps the lowest score
/// sent per identifier and answers with that track's rows sorted from lowest to highest. Its redeem
/// check only reports on a code, and only the done call marks the code as used. Nothing is kept
/// once the app stops.
/// </summary>
public static class Servidor
{
	// The placeholder secret of HTRUtils.Encrypt: the protocol's encoding.
	private static readonly byte[] segredo = SHA256.HashData(Encoding.UTF8.GetBytes("YOUR_ENCRYPTION_SECRET"));

	private static string Abre(string campo)
	{
		if (campo == null)
			return null;
		using (Aes aes = Aes.Create())
		{
			aes.Key = segredo;
			byte[] texto = aes.DecryptCbc(Convert.FromBase64String(campo), MD5.HashData(segredo));
			return WebUtility.UrlDecode(Encoding.UTF8.GetString(texto));
		}
	}

	private static IResult Erro(string mensagem)
	{
		return Results.Json(new { error = 1, msgError = mensagem });
	}

	public static WebApplication Cria()
	{
		// track -> identifier -> best (lowest) score
		Dictionary<string, Dictionary<string, float>> recordes = new Dictionary<string, Dictionary<string, float>>();
		Dictionary<string, string[]> codigos = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codigos.csv"))
			.Select(l => l.Split(';')).ToDictionary(c => c[0]);
		HashSet<string> resgatados = new HashSet<string>();

		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();

		app.MapPost("/games/htr/smLeaderboard_android.php", async (HttpRequest req) =>
		{
			IFormCollection f = await req.ReadFormAsync();
			string track = Abre(f["track"]) ?? "";
			string identifier = Abre(f["identifier"]);
			string score = Abre(f["score"]);
			float s;
			lock (recordes)
			{
				Dictionary<string, float> pista;
				if (!recordes.TryGetValue(track, out pista))
					recordes[track] = pista = new Dictionary<string, float>();
				if (float.TryParse(score, NumberStyles.Float, CultureInfo.InvariantCulture, out s) && (!pista.ContainsKey(identifier) || s < pista[identifier]))
					pista[identifier] = s;
				return string.Concat(pista.OrderBy(p => p.Value).Select(p =>
					"identifier=" + p.Key + ";track=" + track + ";score=" + p.Value.ToString(CultureInfo.InvariantCulture) + "#end#"));
			}
		});

		app.MapPost("/games/redeem/request_redeem.php", async (HttpRequest req) =>
		{
			string code = (await req.ReadFormAsync())["code"];
			lock (resgatados)
			{
				if (code == null || !codigos.ContainsKey(code))
					return Erro("INVALID CODE");
				if (resgatados.Contains(code))
					return Erro("CODE ALREADY REDEEMED");
				return Results.Json(new { error = 0, msgError = "", userName = codigos[code][1], product = codigos[code][2] });
			}
		});

		app.MapPost("/games/redeem/request_redeem_done.php", async (HttpRequest req) =>
		{
			string code = (await req.ReadFormAsync())["code"];
			lock (resgatados)
			{
				if (code == null || !codigos.ContainsKey(code))
					return Erro("INVALID CODE");
				resgatados.Add(code);
				return Results.Json(new { error = 0, msgError = "" });
			}
		});
		return app;
	}

	public static void Main(string[] args)
	{
		WebApplication app = Cria();
		app.Urls.Add("http://127.0.0.1:" + int.Parse(args[0]));
		app.Run();
	}
}
