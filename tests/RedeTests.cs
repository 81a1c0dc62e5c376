using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using UnityEngine;
using Xunit;

public class RedeTests
{
	/// <summary>
	/// The track name and best lap are static inputs that the Records level reads when played; a
	/// null lap adds no row.
	/// </summary>
	private static string Board(string track, string lap)
	{
		NetworkRecordsView.trackName = track;
		NetworkRecordsView.bestLap = lap;
		return Exemplo.JogaNivel("Records");
	}

	[Fact]
	public void RecordsScreenKeepsEachMachinesBestLapPerTrack()
	{
		// Rows carry this machine's identifier, the only one sending scores, so only row 1
		// appears.
		string linha = "1. " + SystemInfo.deviceUniqueIdentifier + " ";
		using (new Servidores())
		{
			Assert.Equal("records:\n", Board("Pista01", null));
			// 83.5 seconds shows as 1:23.50. The lower 80.25 then replaces it, and the higher 90
			// does not.
			Assert.Equal("records:\n" + linha + "1:23.50\n", Board("Pista01", "83.5"));
			Assert.Equal("records:\n" + linha + "1:20.25\n", Board("Pista01", "80.25"));
			Assert.Equal("records:\n" + linha + "1:20.25\n", Board("Pista01", "90"));
			// Records are kept per track, so Pista02 is empty.
			Assert.Equal("records:\n", Board("Pista02", null));
		}
		// With the server stopped, the screen shows the error and the manager ends NOK.
		Assert.Equal("records:\nCOULD NOT GET THE RECORDS.", Board("Pista01", null));
		Assert.Equal(LeaderboardManager.SMStates.TRANSACTION_FINISHED_NOK, LeaderboardManager.GetInstance().GetTransactionState());
	}

	private static LeaderboardManager.SMStates Le(string corpo)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		// Every request gets the same body, so only the parsing decides the result.
		app.Run(ctx => ctx.Response.WriteAsync(corpo));
		using (new Servidores(app))
		{
			LeaderboardManager lm = LeaderboardManager.GetInstance();
			lm.Leaderboard("Pista03", null);
			// LEADERBOARD is the state while the request is open.
			while (lm.GetTransactionState() == LeaderboardManager.SMStates.LEADERBOARD)
				Thread.Sleep(10);
			return lm.GetTransactionState();
		}
	}

	[Fact]
	public void LeaderboardReadsRowsSplitOnEndAndFailsOnABodyWithNoRows()
	{
		// Rows are split on #end#, and the x field in row two is not among those read.
		Assert.Equal(LeaderboardManager.SMStates.TRANSACTION_FINISHED_OK, Le("identifier=a;track=Pista03;score=70#end#identifier=b;x=1;score=80.5#end#"));
		Record[] rows = (Record[])LeaderboardManager.GetInstance().GetLeaderboard().ToArray(typeof(Record));
		Assert.Equal(new[] { "a", "b" }, System.Array.ConvertAll(rows, r => r.identifier));
		Assert.Equal(new[] { 70f, 80.5f }, System.Array.ConvertAll(rows, r => r.score));
		Assert.Equal("Pista03", rows[0].track);

		// An empty body gives an empty board, but text with no row marker fails.
		Assert.Equal(LeaderboardManager.SMStates.TRANSACTION_FINISHED_OK, Le(""));
		Assert.Empty(LeaderboardManager.GetInstance().GetLeaderboard());
		Assert.Equal(LeaderboardManager.SMStates.TRANSACTION_FINISHED_FAILED, Le("no rows here"));
	}

	private static MessageJSON Pede(RedeemManager r, System.Action pedido)
	{
		// Starts the request, then polls IsDone until the answer is in.
		pedido();
		while (!r.IsDone())
			Thread.Sleep(10);
		return r.GetMessage();
	}

	[Fact]
	public void RedeemCodeGivesItsProductOnceConfirmed()
	{
		RedeemManager r = Exemplo.Objeto("redeem", null).AddComponent<RedeemManager>();
		using (new Servidores())
		{
			// HTR-0002 comes from codigos.csv, and asking about it does not use it up.
			MessageJSON m = Pede(r, () => r.RequestRedeem("htr", "HTR-0002", "coins"));
			Assert.Equal(0, m.error);
			Assert.Equal("MARIA", m.userName);
			Assert.Equal("1000_coins", m.product);
			Assert.Equal(0, Pede(r, () => r.RequestRedeemDone("HTR-0002")).error);
			// Only the done call marks the code, after which asking again is refused.
			m = Pede(r, () => r.RequestRedeem("htr", "HTR-0002", "coins"));
			Assert.Equal(1, m.error);
			Assert.Equal("CODE ALREADY REDEEMED", m.msgError);
			Assert.Equal(1, Pede(r, () => r.RequestRedeem("htr", "NOPE", "coins")).error);
			Assert.Equal(1, Pede(r, () => r.RequestRedeemDone("NOPE")).error);
		}
		// With no server running, the message is null.
		Assert.Null(Pede(r, () => r.RequestRedeem("htr", "HTR-0001", "coins")));
	}

	[Fact]
	public void RedeemParsersReadAGoodAnswerAndRefuseTextThatIsNotJson()
	{
		// The parsers take a string or UTF-8 bytes and give null for text that is not JSON.
		MessageJSON m = new RequestRedeemParseJSON().Parse("{\"error\":0,\"msgError\":\"\",\"userName\":\"ANA\",\"product\":\"trackset1\"}");
		Assert.Equal(new object[] { 0, "", "ANA", "trackset1" }, new object[] { m.error, m.msgError, m.userName, m.product });
		m = new RequestRedeemDoneParseJSON().Parse(System.Text.Encoding.UTF8.GetBytes("{\"error\":1,\"msgError\":\"INVALID CODE\"}"));
		Assert.Equal(new object[] { 1, "INVALID CODE" }, new object[] { m.error, m.msgError });
		Assert.Null(new RequestRedeemParseJSON().Parse("<html>"));
		Assert.Null(new RequestRedeemDoneParseJSON().Parse("not json"));
	}
}
