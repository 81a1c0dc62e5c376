using System;
using System.IO;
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
