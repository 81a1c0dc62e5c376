// The example: plays the engine's part. It builds the track selection screen for the piece maps given on
// the command line, delivers Start and Update, then delivers each button name read from standard input as a
// message, followed by an Update, and plays the levels that get loaded.
using System;
using System.Threading;
using UnityEngine;

public static class Exemplo
{
	/// <summary>
	/// The stub's parent setter keeps world placement. A new object sits at the origin, so under a
	/// parent at the origin its local position is zero as well.
	/// </summary>
	public static GameObject Objeto(string nome, GameObject pai)
	{
		GameObject g = new GameObject(nome);
		if (pai != null)
			g.transform.parent = pai.transform;
		return g;
	}

	// A blank placeholder piece: locator1 is where the next piece joins.
	private static GameObject Peca(int i, Vector3 saida, float giro)
	{
		GameObject peca = Objeto("peca" + i, null);
		Transform locator = Objeto("locator1", peca).transform;
		locator.localPosition = saida;
		// giro is a turn about y in degrees, so 90 points the exit towards +x (right) and -90
		// towards -x (left).
		locator.localRotation = Quaternion.Euler(0, giro, 0);
		if (i == 10)
			Objeto("joint2", peca);
		return peca;
	}

	// The track selection screen, its fields set as the scene sets them.
	public static TrackLoad MontaSelecao(string[] mapas)
	{
		TrackLoad t = Objeto("TrackLoad", null).AddComponent<TrackLoad>();
		t.Pistas = mapas;
		t.pistavec = new int[0];
		t.pecascolocadas = new GameObject[64];
		t.setas = Objeto("setas", null);
		Objeto("next", t.setas);
		Objeto("prev", t.setas);
		GameObject medalhas = Objeto("medalhas", null);
		t.moedas = new GameObject[4];
		for (int i = 0; i < 4; i++)
			t.moedas[i] = Objeto("medalha" + (i + 1), medalhas);
		t.botaoRace = Objeto("race", null);
		t.lockedText = Objeto("locked", null);
		t.bestTime = Objeto("bestTime", null).AddComponent<SpriteText>();
		t.centro = Objeto("centro", null).transform;
		t.largadapivo = Objeto("largadapivo", null).transform;
		t.pecas = new GameObject[11];
		for (int i = 0; i < t.pecas.Length; i++)
		{
			// Pieces cycle by index. When i % 3 is 0, the piece runs straight 20 ahead. When it is
			// 1, it ends 10 right and 10 ahead, turned 90. When it is 2, it mirrors that to the
			// left. For example, i = 5 gives 5 % 3 = 2, so the exit is at (-10, 0, 10), turned
			// -90.
			if (i % 3 == 0)
				t.pecas[i] = Peca(i, new Vector3(0, 0, 20), 0);
			else
				t.pecas[i] = Peca(i, new Vector3(i % 3 == 1 ? 10 : -10, 0, 10), i % 3 == 1 ? 90 : -90);
		}
		t.GeraPista = true;
		return t;
	}

	public static LoadingManager MontaLoading()
	{
		LoadingManager l = Objeto("Loading", null).AddComponent<LoadingManager>();
		l.tela1 = Objeto("tela1", null);
		l.tela2 = Objeto("tela2", null);
		return l;
	}

	public static MenuInicial MontaMenu()
	{
		GameObject menu = Objeto("Menu", null);
		foreach (string painel in new string[] { "MAIN", "CHAMPIONSHIP", "RACE", "RECORDS" })
			Objeto(painel, menu);
		MenuInicial m = menu.AddComponent<MenuInicial>();
		m.panelManager = menu.AddComponent<UIPanelManager>();
		return m;
	}

	public static NetworkRecordsView MontaRecords()
	{
		GameObject records = Objeto("Records", null);
		NetworkRecordsView v = records.AddComponent<NetworkRecordsView>();
		v.recordsText = records.AddComponent<SpriteText>();
		return v;
	}

	public static void Inicia(Component c)
	{
		c.gameObject.SendMessage("Start");
	}

	public static void Quadro(Component c)
	{
		c.gameObject.SendMessage("Update");
	}

	// Plays a loaded level's part, and says what came of it.
	public static string JogaNivel(string nivel)
	{
		// Levels with no case here give an empty string, which Main leaves unprinted.
		switch (nivel)
		{
			case "Loading":
				LoadingManager l = MontaLoading();
				Inicia(l);
				Quadro(l);
				// Reports which of the two screens is active after one Start and one Update.
				return "loading screen " + (l.tela1.active ? "1" : "2");
			case "Menu":
				MenuInicial m = MontaMenu();
				Inicia(m);
				// CurrentPanel falls back to the first child, MAIN, when Start brought in no panel
				// because MenuInicial.painelInicial was null.
				return "menu panel: " + m.panelManager.CurrentPanel.name;
			case "Records":
				NetworkRecordsView v = MontaRecords();
				Inicia(v);
				// Polls about every 16 ms, roughly one 60 fps frame, until NetworkRecordsView
				// writes text for a finished transaction. While the transaction stays pending, the
				// loop keeps going.
				while (v.recordsText.Text == null)
				{
					Quadro(v);
					Thread.Sleep(16);
				}
				return "records:\n" + v.recordsText.Text;
		}
		return "";
	}

	private static string Liga(GameObject g)
	{
		return g.active ? "shown" : "hidden";
	}

	private static void Mostra(TrackLoad t)
	{
		// Lists the children of Paidetodos with their world positions, which the stub works out
		// through each parent.
		foreach (Transform p in t.Paidetodos.transform)
			Console.WriteLine("piece " + p.name + " at " + p.position);
		Console.WriteLine("centre at " + t.centro.position);
		Console.WriteLine("best time " + t.bestTime.Text + "; next " + Liga(t.setas.transform.Find("next").gameObject)
			+ ", prev " + Liga(t.setas.transform.Find("prev").gameObject) + ", race " + Liga(t.botaoRace));
	}

	public static void Main(string[] args)
	{
		TrackLoad t = MontaSelecao(args);
		Inicia(t);
		Quadro(t);
		Mostra(t);
		string linha;
		while ((linha = Console.ReadLine()) != null)
		{
			linha = linha.Trim();
			if (linha.Length == 0)
				continue;
			// Remembers the level before this input, so that a LoadLevel made during the following
			// Update shows up as a change.
			string visto = Application.loadedLevelName;
			KeyCode tecla;
			// A line that parses as a KeyCode, such as Escape, is pressed as a key. Enum.TryParse
			// is case-sensitive here and also takes numeric text, so "1" becomes KeyCode 1. Any
			// other line is sent as a message to each component on the selection object.
			if (Enum.TryParse(linha, out tecla))
				Input.keyDown = tecla;
			else
				t.gameObject.SendMessage(linha);
			Quadro(t);
			// Releasing the key after that one Update makes GetKeyDown true for exactly that
			// frame.
			Input.keyDown = KeyCode.None;
			Mostra(t);
			// Playing a level can load another one, so levels are played until the name stops
			// changing. For example, if a level's Start or Update calls LoadLevel, the loop plays
			// that level next in the same pass.
			while (Application.loadedLevelName != visto)
			{
				visto = Application.loadedLevelName;
				Console.WriteLine("level loaded: " + visto);
				string veio = JogaNivel(visto);
				if (veio.Length > 0)
					Console.WriteLine(veio);
			}
		}
	}
}
