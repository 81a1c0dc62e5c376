/*
 * Checks MainScript's static coin and progress helpers. It then runs small scripts through one
 * Exemplo.Inicia followed by one Exemplo.Quadro per frame, with settings picked so that each
 * expected position, rotation or state follows from them. Some of the values these scripts use,
 * such as coins and music volume, are static, and each test sets them before use.
 */
using UnityEngine;
using Xunit;

public class ProgressoTests
{
	[Fact]
	public void PlayerProgressKeepsCoinsAndTellsTheNextScene()
	{
		MainScript.setGrana(1000);
		// 1000 + 500 = 1500, then 1500 - 300 = 1200.
		MainScript.addToGrana(500);
		Assert.Equal(1500u, MainScript.getGrana());
		MainScript.subFromGrana(300);
		Assert.Equal(1200u, MainScript.getGrana());
		string estado = MainScript.GetPlayerStateAsJSON();
		// The state lists the coins and then each chassi, motor, roda and carro flag in order.
		// Chassi and roda end at 9 and carro at 14, and all of them are False here.
		Assert.StartsWith("coins:1200,chassi_0:False", estado);
		Assert.Contains(",chassi_9:False,motor_0:False", estado);
		Assert.Contains(",roda_9:False,carro_0:False", estado);
		Assert.EndsWith(",carro_14:False", estado);

		// The pairs in order give (1,0) 300, (2,1) 250 and (4,2) 150, while (5,1) and (1,3) give
		// nothing.
		Assert.Equal(new[] { 300, 250, 150, 0, 0 }, new[] { MainScript.CoinsEarned(1, 0), MainScript.CoinsEarned(2, 1),
			MainScript.CoinsEarned(4, 2), MainScript.CoinsEarned(5, 1), MainScript.CoinsEarned(1, 3) });
		// The next scene is the following track number, except FinalDeJogo after Pista13 and Menu
		// for a name that is not a track.
		Assert.Equal("Pista04", MainScript.getNext("Pista03"));
		Assert.Equal("FinalDeJogo", MainScript.getNext("Pista13"));
		Assert.Equal("Menu", MainScript.getNext("PistaXX"));
		Assert.Equal(7, MainScript.getIndex("Pista07"));
		Assert.False(MainScript.CanShowFeaturedBanner());
	}

	[Fact]
	public void WheelMeshFollowsItsColliderOnTheGroundOrHanging()
	{
		// Both orientations run because flipping negates the mesh's x scale and its side offset of
		// 0.5.
		foreach (bool flip in new[] { false, true })
		{
			GameObject roda = Exemplo.Objeto("roda", null);
			roda.transform.localScale = new Vector3(1, 2, 1);
			Alinhamentoderoda a = roda.AddComponent<Alinhamentoderoda>();
			a.FlipWeel = flip;
			a.Malha = Exemplo.Objeto("malha", null);
			a.CorrespondingCollider = Exemplo.Objeto("collider", null).AddComponent<WheelCollider>();
			a.CorrespondingCollider.transform.position = new Vector3(0, 1, 0);
			a.CorrespondingCollider.radius = 0.4f;
			a.CorrespondingCollider.suspensionDistance = 0.3f;
			a.CorrespondingCollider.steerAngle = 20;
			a.CorrespondingCollider.rpm = 60;
			float lado = flip ? -0.5f : 0.5f;

			Exemplo.Inicia(a);
			// The mesh scale's y is twice its x and z, as the root's y scale is 2, and x turns
			// negative when flipped.
			Perto.De(new Vector3(flip ? -4.3f : 4.3f, 8.6f, 4.3f), a.Malha.transform.localScale);
			Exemplo.Quadro(a);
			// With the collider at height 1 the mesh sits at 0.9. At height 5 it sits at 4.7,
			// which is the full suspension distance of 0.3 below.
			Perto.De(new Vector3(lado, 0.9f, 0), a.Malha.transform.position);
			Vector3 v = new Vector3(1, 2, 3);
			// The first frame turns the mesh by the 20-degree steer angle only; the second frame
			// adds 6 degrees about x at 60 rpm.
			Perto.De(Quaternion.Euler(0, 20, 0) * v, a.Malha.transform.rotation * v);
			Exemplo.Quadro(a);
			Perto.De(Quaternion.Euler(6, 20, 0) * v, a.Malha.transform.rotation * v);

			a.CorrespondingCollider.transform.position = new Vector3(0, 5, 0);
			Exemplo.Quadro(a);
			Perto.De(new Vector3(lado, 4.7f, 0), a.Malha.transform.position);
		}
	}

	[Fact]
	public void SpinTurnsTheCameraAndStartsAgainAfterTemp()
	{
		Spin s = Exemplo.Objeto("camera", null).AddComponent<Spin>();
		s.transform.rotation = Quaternion.Euler(0, 10, 0);
		s.angle = 90;
		s.vel = 1;
		s.temp = 0.51f;
		Exemplo.Inicia(s);
		// Starting from 10 degrees, 20 frames turn the camera to 40, and 20 more frames leave it
		// reading 23.5.
		for (int i = 0; i < 20; i++)
			Exemplo.Quadro(s);
		Assert.Equal(40, s.transform.rotation.eulerAngles.y, 3);
		for (int i = 0; i < 20; i++)
			Exemplo.Quadro(s);
		Assert.Equal(23.5, s.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void FakeChildFollowsItsParentOnlyWhenAsked()
	{
		fakeChild f = Exemplo.Objeto("fake", null).AddComponent<fakeChild>();
		f.pai = Exemplo.Objeto("pai", null).transform;
		f.filho = Exemplo.Objeto("filho", null).transform;
		f.pai.position = new Vector3(1, 2, 3);
		// Start places the child on the parent, and later frames move it again only when Atualizar
		// is set.
		Exemplo.Inicia(f);
		Perto.De(new Vector3(1, 2, 3), f.filho.position);
		f.pai.position = new Vector3(4, 5, 6);
		Exemplo.Quadro(f);
		Perto.De(new Vector3(1, 2, 3), f.filho.position);
		f.Atualizar = true;
		Exemplo.Quadro(f);
		Perto.De(new Vector3(4, 5, 6), f.filho.position);
	}

	private static musicavolume Musica()
	{
		GameObject g = Exemplo.Objeto("musica", null);
		// The source starts disabled so the test can see when the script turns it on after tempo.
		g.AddComponent<AudioSource>().enabled = false;
		musicavolume m = g.AddComponent<musicavolume>();
		m.tempo = 0.04f;
		Exemplo.Inicia(m);
		return m;
	}

	[Fact]
	public void MusicPlaysAtTheSavedVolumeAfterItsDelay()
	{
		MainScript.volumemusic = 0.3f;
		musicavolume m = Musica();
		// The volume comes from MainScript.volumemusic at start. The source stays off for three
		// frames and is on after the fourth.
		Assert.Equal(0.3f, m.audio.volume);
		for (int i = 0; i < 3; i++)
			Exemplo.Quadro(m);
		Assert.False(m.audio.enabled);
		Exemplo.Quadro(m);
		Assert.True(m.audio.enabled);

		// A saved volume takes precedence over the static one and is copied into it.
		PlayerPrefs.SetFloat("volumemusic", 0.7f);
		Assert.Equal(0.7f, Musica().audio.volume);
		Assert.Equal(0.7f, MainScript.volumemusic);
	}

	[Fact]
	public void EditorHelperMakesActiveButtonsActOnPress()
	{
		UIButton ativo = Exemplo.Objeto("botao", null).AddComponent<UIButton>();
		UIBtnChangePanel painel = Exemplo.Objeto("painel", null).AddComponent<UIBtnChangePanel>();
		UIButton inativo = Exemplo.Objeto("inativo", null).AddComponent<UIButton>();
		// The inactive button must stay on TAP.
		inativo.gameObject.active = false;
		TRocaCoisadaEZgui t = Exemplo.Objeto("helper", null).AddComponent<TRocaCoisadaEZgui>();
		// One frame with Executaae switches the active buttons to PRESS and clears the flag.
		t.Executaae = true;
		Exemplo.Quadro(t);
		Assert.Equal(POINTER_INFO.INPUT_EVENT.PRESS, ativo.whenToInvoke);
		Assert.Equal(POINTER_INFO.INPUT_EVENT.PRESS, painel.whenToInvoke);
		Assert.Equal(POINTER_INFO.INPUT_EVENT.TAP, inativo.whenToInvoke);
		Assert.False(t.Executaae);
	}
}
