using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Ajuda
{
	// What the scripts log while the action runs.
	public static string Saida(Action acao)
	{
		TextWriter antes = Console.Out;
		StringWriter saida = new StringWriter();
		Console.SetOut(saida);
		try
		{
			acao();
		}
		finally
		{
			Console.SetOut(antes);
		}
		return saida.ToString();
	}
}

// A server on a free port of this machine, which the WWW stand-in reaches as its proxy.
public sealed class Servidores : IDisposable
{
	private readonly Microsoft.AspNetCore.Builder.WebApplication app;

	public Servidores(Microsoft.AspNetCore.Builder.WebApplication app)
	{
		this.app = app;
		app.Urls.Add("http://127.0.0.1:0");
		app.StartAsync().Wait();
		Environment.SetEnvironmentVariable("WWW_PROXY", System.Linq.Enumerable.First(app.Urls));
	}

	// The stand-in server.
	public Servidores() : this(Servidor.Cria()) { }

	// Leaves the setting on a closed port of this machine, so that what follows finds the server down.
	public void Dispose()
	{
		app.StopAsync().Wait();
		Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:9");
	}
}

public static class Perto
{
	public static void De(Vector3 esperado, Vector3 atual)
	{
		Vector3 d = atual - esperado;
		Assert.True(d.x * d.x + d.y * d.y + d.z * d.z < 1e-6f, "expected " + esperado + ", was " + atual);
	}
}
