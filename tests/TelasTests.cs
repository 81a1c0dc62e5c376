/*
 * Builds track selection screens from map strings through Exemplo.MontaSelecao. The tests drive
 * them with button names sent by SendMessage and with flags that the next frame reads. Placements,
 * best times and the category offset are static on MainScript and TrackLoad, so each test sets the
 * ones it reads.
 */
using UnityEngine;
using Xunit;

public class TelasTests
{
	private static TrackLoad Selecao(params string[] mapas)
	{
		// The current track is static, so each screen starts on track 0.
		TrackLoad.numerodapista = 0;
		TrackLoad t = Exemplo.MontaSelecao(mapas);
		Exemplo.Inicia(t);
		Exemplo.Quadro(t);
		return t;
	}

	private static Vector3[] Pecas(TrackLoad t)
	{
		System.Collections.Generic.List<Vector3> posicoes = new System.Collections.Generic.List<Vector3>();
		foreach (Transform p in t.Paidetodos.transform)
			posicoes.Add(p.position);
		return posicoes.ToArray();
	}

	[Fact]
	public void TrackSelectionBuildsBrowsesSavesLoadsAndRuns()
	{
		MainScript.categoriaAjuste = 0;
		MainScript.Colocacoes[0] = 1;
		MainScript.Colocacoes[1] = 2;
		MainScript.MelhoresTempos[1] = 83.5f;
		TrackLoad t = Selecao("3,1", "3,10,4");
		// Map 3,1 places two pieces 20 apart on z, and the centre is their midpoint.
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 20) }, Pecas(t));
		Assert.Equal(new Vector3(0, 0, 10), t.centro.position);
		Assert.False(t.setas.transform.Find("prev").gameObject.active);

		t.gameObject.SendMessage("next");
		Exemplo.Quadro(t);
		// The three pieces span x from 0 to 10 and z from 0 to 30, so the centre is (5, 0, 15),
		// halfway across both.
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(10, 0, 30) }, Pecas(t));
		Assert.Equal(new Vector3(5, 0, 15), t.centro.position);
		// With category offset 0, the second track reads MelhoresTempos[1], and 83.5 seconds shows
		// as 1:23.50.
		Assert.Equal("1:23.50", t.bestTime.Text);
		// Racing is allowed here with Colocacoes[0] at 1, and as this is the last track the next
		// arrow is hidden.
		Assert.True(t.botaoRace.active);
		Assert.False(t.setas.transform.Find("next").gameObject.active);
		Assert.True(t.moedas[1].active);

		t.GravaPista = true;
		Exemplo.Quadro(t);
		// The shown map is saved under Nova1 while the second track is current.
		Assert.Equal("3,10,4", PlayerPrefs.GetString("Nova1"));

		t.gameObject.SendMessage("prev");
		Exemplo.Quadro(t);
		t.CarregaPista = true;
		// Loading on the first track puts the saved three-piece map in place of that track's own
		// map.
		Exemplo.Quadro(t);
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(10, 0, 30) }, Pecas(t));

		t.gameObject.SendMessage("next");
		t.gameObject.SendMessage("run");
		Assert.Equal("Loading", Application.loadedLevelName);
		// Run on the second track in category 0 loads the Loading scene with Pista01 next.
		Assert.Equal("Pista01", LoadingManager.nextLevel);

		// A map naming an empty piece slot leaves that piece out.
		t = Exemplo.MontaSelecao(new[] { "3,5,1" });
		t.pecas[5] = null;
		Exemplo.Inicia(t);
		Exemplo.Quadro(t);
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 20) }, Pecas(t));
	}

	[Fact]
	public void TrackSelectionLocksTracksWhoseFormerIsNotWon()
	{
		MainScript.categoriaAjuste = 2;
		MainScript.Colocacoes[1] = 2;
		MainScript.Colocacoes[2] = 0;
		// At offset 2, placements of 2 at index 1 and 0 at index 2 leave both tracks locked.
		TrackLoad t = Selecao("1", "2");
		Assert.False(t.botaoRace.active);
		Assert.True(t.lockedText.active);
		Assert.True(t.moedas[3].active);
		Assert.Equal(new[] { false, false }, t.pistaDesbloqueada);

		// At offset 14 both tracks are unlocked whatever the placements.
		MainScript.categoriaAjuste = 14;
		t = Selecao("1", "2");
		Assert.Equal(new[] { true, true }, t.pistaDesbloqueada);

		// Back from the second track's records, the screen shows that track's state.
		MainScript.categoriaAjuste = 2;
		MainScript.Colocacoes[2] = 1;
		// A 1 at index 2 unlocks the second track, whose best time is read from index 3.
		MainScript.MelhoresTempos[3] = 61f;
		t = Selecao("1", "2");
		t.gameObject.SendMessage("next");
		t.gameObject.SendMessage("ViewRecords");
		// The rebuilt screen shows the second track's state after ViewRecords even before any
		// frame runs.
		t = Exemplo.MontaSelecao(new[] { "1", "2" });
		Exemplo.Inicia(t);
		Assert.True(t.botaoRace.active);
		Assert.False(t.lockedText.active);
		Assert.Equal("1:01.00", t.bestTime.Text);
	}

	[Fact]
	public void BackOpensTheMenuOnThePanelOfTheScreen()
	{
		MainScript.categoriaAjuste = 0;
		Selecao("1").gameObject.SendMessage("back");
		Assert.Equal("Loading", Application.loadedLevelName);
		// At offset 0, back opens the menu on CHAMPIONSHIP.
		Assert.Equal("menu panel: CHAMPIONSHIP", Exemplo.JogaNivel("Menu"));

		MainScript.categoriaAjuste = 14;
		TrackLoad t = Selecao("1");
		// Escape acts like back, and at offset 14 the menu is to open on RACE.
		Input.keyDown = KeyCode.Escape;
		Exemplo.Quadro(t);
		Input.keyDown = KeyCode.None;
		Assert.Equal("RACE", MenuInicial.painelInicial);

		t = Exemplo.MontaSelecao(new[] { "1" });
		// With no coin objects, the same back names RECORDS instead.
		t.moedas = new GameObject[0];
		Exemplo.Inicia(t);
		t.gameObject.SendMessage("back");
		Assert.Equal("RECORDS", MenuInicial.painelInicial);
	}

	[Fact]
	public void UnknownButtonIsReportedAndTheScreenGoesOn()
	{
		TrackLoad t = Selecao("1", "2");
		// An unknown message is logged, and the next message still works.
		Assert.Contains("SendMessage nope has no receiver!", Ajuda.Saida(() => t.gameObject.SendMessage("nope")));
		t.gameObject.SendMessage("next");
		Exemplo.Quadro(t);
		Assert.Equal(1, TrackLoad.numerodapista);
	}

	[Fact]
	public void LoadingScreenAlternatesSendsTheStatisticAndLoadsTheNextLevel()
	{
		LoadingManager.nextLevel = "Pista02";
		LoadingManager l = Exemplo.MontaLoading();
		Exemplo.Inicia(l);
		bool primeira = l.tela1.active;
		// The two screens are shown one at a time, and the next Loading starts on the other one.
		Assert.NotEqual(primeira, l.tela2.active);
		// One frame logs the statistic for the level and then loads that level.
		Assert.Contains("Statistics: Pista02", Ajuda.Saida(() => Exemplo.Quadro(l)));
		Assert.Equal("Pista02", Application.loadedLevelName);

		l = Exemplo.MontaLoading();
		Exemplo.Inicia(l);
		Assert.NotEqual(primeira, l.tela1.active);
	}
}
