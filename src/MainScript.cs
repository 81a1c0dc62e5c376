/*
 * Static game state shared by scenes: settings, race results, part ownership and a coin balance
 * stored bit-rotated. It also holds the table of track scene names with helpers to move between
 * them, the reward table, the featured-banner timer and a text export of the player's state.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {
	
	public enum CameraMode
	{
		TOP,
		RACER,
		PERSPEC
	}
	
	public static string[] pista;
	public static int ultimoindexplayer;
	public static int lasttrack;
	
	public static int cameraSec=0;//0-top, 1-motorista, 2-perspectiva
	public static bool controle=false;//false-tilt, true-touch
	public static float volumemusic=1.0f;
	public static float volumefx=1.0f;
	public static int oponentes=3;
	public static int dificuldade=1;
	public static int cheat=0;
	private static uint grana=0;
	public static int categoriaAjuste=0; //0-Racing, 1-Street
	public static int[] Colocacoes = new int[30];
	public static float[] MelhoresTempos = new float[30];
	public static float handcap = 6.0f;
	
	public static bool[] Carenagem = new bool[15];

	public static bool[] Chassi = new bool[10];
    
	public static bool[] Roda = new bool[10];

	public static bool[] Motor = new bool[10];

	public static int[] Equipamentos = new int[30];//0-Motor, 1-Roda, 2-Suspensao, 3-Pintura, 4-Turbo, 5-Peso, 6-Valvula

	public static string[] cenasGameplay = new string[] {"Pista00","Pista01","Pista02","Pista03","Pista04","Pista05","Pista06","Pista07",
														 "Pista08","Pista09","Pista10","Pista11","Pista12","Pista13","Pista14","Pista15",
														 "Pista16","FinalDeJogo"};
	
	public static string PlayerName="PLAYER";
	public static string loading="Loading";
	
    public static bool isQuickPlay = false;
    public static bool isPlayerTrack = false;
	
	public static string PlayerCountryCode = null;
	public static string PlayerUserName	= null;
	public static int UnlockedAdvancedLevel = 0;
	public static int UnlockedProLevel = 0;
	
	public static string TJC_COMPLETE_A_RACE_IN_HTR_HIGH_TECH_RACING = "YOUR_TAPJOY_ACTION_ID";
	
	public static float TIME_TO_SHOW_FEATURED_BANNER = 300; // 5 minutes
	public static float nextTimeShowFeaturedBanner = TIME_TO_SHOW_FEATURED_BANNER;
	
	public static string[] nomesCarrosBD = new string[] {"ORIENTMODEL", "TROTTERMODEL", "LUXEMODEL", "SNAKEMODEL", "SPEEDXMODEL", "STEALTHMODEL", "DAYTONAMODEL", "CHAMPIONMODEL", "FORMULAMODEL", "CADILACMODEL", "FORDMODEL", "DODGEMODEL", "MARANELLOMODEL"};
	public static string[] nomesChassisBD = new string[] {"CHASSI01", "CHASSI02", "CHASSI03", "CHASSI04", "CHASSI05"};
	public static string[] nomesMotoresBD = new string[] {"ENGINE01", "ENGINE02", "ENGINE03", "ENGINE04", "ENGINE05"};
	public static string[] nomesRodasBD   = new string[] {"TIRE01", "TIRE02", "TIRE03", "TIRE04", "TIRE05"};
	
	public static OficialTimer[] ultimosresultados = new OficialTimer[4];
	private static int camuflagemGrana = 0;

	public static int getIndex(string s)
	{
		int index;
		
		// The first five characters are removed and the rest parsed, so "Pista07" gives 7; a
		// non-numeric rest gives -1. s needs at least five characters, or Remove throws.
		if (int.TryParse(s.Remove(0,5),out index))
		{
			return index;
		}
		return -1;
	}
	public static string getNext(string s)
	{
		int index;
		if (int.TryParse(s.Remove(0,5),out index))
		{
			// After track 13 play jumps to the last scene, "FinalDeJogo"; otherwise "Pista05"
			// leads to "Pista06", and an unparsable name leads to "Menu".
			if(index==13)
			{
				return cenasGameplay[cenasGameplay.Length-1]; //volta para tabela final shopping
			}
			return cenasGameplay[index+1];
		}
		return "Menu";
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static void setGrana(uint valor){
		// The rotation amount is picked once per run from 5 to 24. getGrana rotates left by the
		// same amount, so the stored value decodes back to the original.
		if (camuflagemGrana == 0)
		{
			camuflagemGrana = Random.Range(5, 25);
		}
		
		grana = HTRUtils.BitRotateRight(valor, camuflagemGrana);
	}

	public static uint getGrana(){
		return HTRUtils.BitRotateLeft(grana, camuflagemGrana);
	}
	
	public static void addToGrana(uint valor){
		setGrana (getGrana() + valor);
	}
	
	public static void subFromGrana(uint valor){
		// The new balance is computed on the decoded value. Under default unchecked uint
		// arithmetic, a valor above the balance wraps around instead of going negative.
		setGrana (getGrana() - valor);
	}
	
	public static int CoinsEarned(int position, int difficulty)
	{
		int coins = 0;
		// Only positions 1 to 4 at difficulties 0 to 2 pay out; any other pair gives 0. For
		// example, second place at difficulty 1 gives 250.
		switch(difficulty)
		{	
		case 0:	
			switch(position)
			{
			case 1: coins = 300; break;
			case 2: coins = 200; break;
			case 3: coins = 100; break;
			case 4: coins = 80; break;
			}
			break;
		case 1:		
			switch(position)
			{
			case 1: coins = 500; break;
			case 2: coins = 250; break;
			case 3: coins = 150; break;
			case 4: coins = 100; break;
			}
			break;
		case 2:		
			switch(position)
			{
			case 1: coins = 700; break;
			case 2: coins = 350; break;
			case 3: coins = 250; break;
			case 4: coins = 150; break;
			}
			break;	
		}
		return coins;
	}
	
	public static bool CanShowFeaturedBanner()
	{
		// Returns true at most once per 300 real seconds, since each true pushes the next allowed
		// time 300 seconds past now.
		if (Time.realtimeSinceStartup > nextTimeShowFeaturedBanner)
		{
			nextTimeShowFeaturedBanner = Time.realtimeSinceStartup + TIME_TO_SHOW_FEATURED_BANNER;
			return true;
		}
		
		return false;
	}
	
	public static string GetPlayerStateAsJSON()
	{
		string json = "coins:" + getGrana();
		string jsonParts = string.Empty;
		string jsonBox = string.Empty;
		string jsonTire = string.Empty;
		string jsonEngine = string.Empty;
		
		jsonParts = "chassi_0:" + Chassi[0];
		jsonEngine = "motor_0:" + Motor[0];
		jsonTire = "roda_0:" + Roda[0];
		jsonBox = "carro_0:" + Carenagem[0];
		
		// Chassis, engine and tire entries stop at index 9 (Motor.Length is 10), while body
		// entries run to index 14. Bools print as True or False, giving
		// "coins:120,chassi_0:True,...,carro_14:False".
		for (int i = 1; i < Carenagem.Length; i++)		
		{
			if (i < Motor.Length)
			{
				jsonParts += ",chassi_" + i + ":" + Chassi[i];
				jsonEngine += ",motor_" + i + ":" + Motor[i];
				jsonTire += ",roda_" + i + ":" + Roda[i];
			}
			jsonBox += ",carro_" + i + ":" + Carenagem[i];
		}
		
		return json + "," + jsonParts + "," + jsonEngine + "," + jsonTire + "," + jsonBox;
	}
	
}
