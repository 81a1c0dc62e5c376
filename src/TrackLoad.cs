/*
 * Drives a track-selection screen: it builds the selected track by chaining piece prefabs, each
 * placed at the previous piece's locator1, and shows that track's best time, its placement coin
 * and whether it is locked. Update polls four flags (build, destroy, save, load) and runs the
 * matching routine, which clears its own flag. next and prev change the static numerodapista and
 * set GeraPista, so the rebuild happens on the following frame. Every lookup into the MainScript
 * arrays uses dificuldadeindexajust plus a track number.
 */
using UnityEngine;

public class TrackLoad : MonoBehaviour
{
	
	public string Pistanome = "Nova1";
	
	public GameObject Paidetodos;
	
	public bool GeraPista;
	public bool MataPista;
	public bool GravaPista;
	public bool CarregaPista;
	/// <summary>
	/// Indexes into pecas, one per piece in build order; GeraPistaM writes to pecascolocadas at the
	/// same positions, so that array needs at least this length.
	/// </summary>
	public int[] pistavec;
	public GameObject[] pecas;
	public static int peca=1;
	
	public int indextrack = 0;
	public GameObject[] pecascolocadas;

	public Quaternion rotatione;
	public Vector3 positione;
	
	public string[] Pistas;
	
	public bool[] pistaDesbloqueada;
	
	public GameObject botaoRace;
	public GameObject lockedText;
	
	private bool aready;
	
	public Transform largadapivo;
	private Vector3 posicaoinicial = new Vector3(0,0,0);
	private Vector3 rotacaoinicial = new Vector3(0,0,0);
	private Transform child;

	/// <summary>
	/// Static, so the selected track survives scene loads; run sets it back to 0 after reading it.
	/// </summary>
	public static int numerodapista = 0;
	public Transform centro;
	public Vector3 angulo = Vector3.zero;
	
	//record
	public SpriteText bestTime;
	
	/// <summary>
	/// Offset into MainScript.MelhoresTempos, Colocacoes and cenasGameplay, e.g. an offset of 14
	/// with track 2 reads entry 16.
	/// </summary>
	public int dificuldadeindexajust;
	
	//moedas
	public GameObject setas;
	public GameObject[] moedas;
	/// <summary>
	/// Parent of the coin objects; it stays null when moedas is empty, and next and prev check that
	/// before hiding coins.
	/// </summary>
	private Transform paidasMoedas;
	
	private GameObject setaNext;
	private GameObject setaPrev;
	
	// Use this for initialization
	void Start () {
		dificuldadeindexajust = MainScript.categoriaAjuste;
		
		setaNext = setas.transform.FindChild("next").gameObject;
		setaPrev = setas.transform.FindChild("prev").gameObject;
		
		if(bestTime){
			
			bestTime.Text =  HTRUtils.FmtTime(MainScript.MelhoresTempos[dificuldadeindexajust+numerodapista]);
		}
		
		// The arrows are hidden at either end of the track list.
		if(numerodapista == 0){
			setaPrev.SetActiveRecursively(false);
		}
		if(numerodapista == Pistas.Length-1){
			setaNext.SetActiveRecursively(false);
		}
		
		paidasMoedas = null;
		if(moedas.Length > 0){
			
			paidasMoedas = moedas[0].transform.parent;
			// Deactivates the coins' parent and its children, then reactivates the parent alone so
			// one coin can be shown: placement 1 gives coloca 0 and moedas[0], and a stored 0
			// gives -1 and falls back to moedas[3].
			paidasMoedas.gameObject.SetActiveRecursively(false);
			paidasMoedas.gameObject.active = true;
			int coloca = MainScript.Colocacoes[dificuldadeindexajust+numerodapista]-1;
			moedas[(coloca >= 0 ? coloca : 3)].active = true;
		}	
		
		pistaDesbloqueada = new bool[Pistas.Length];
		
		// Track i unlocks when entry offset+i-1 holds placement 1; offsets of 14 or more unlock
		// every track from index 1.
		for(int i = 1; i < pistaDesbloqueada.Length; i++){
			
			pistaDesbloqueada[i] = MainScript.Colocacoes[dificuldadeindexajust+i-1] == 1;
			if(dificuldadeindexajust >= 14)pistaDesbloqueada[i] = true;
		}
		
		// Track 0 is open at offset 0 or when there are no coins; otherwise it depends on the
		// entry just before this offset.
		if(dificuldadeindexajust == 0 || moedas.Length == 0){
			pistaDesbloqueada[0] = true;
		}else{
			
			pistaDesbloqueada[0] = MainScript.Colocacoes[dificuldadeindexajust-1] == 1;
			if(dificuldadeindexajust >= 14)pistaDesbloqueada[0] = true;
		}
		
		// Without coins, track 0's lock state decides the button whichever track is selected.
		botaoRace.SetActiveRecursively(pistaDesbloqueada[(moedas.Length > 0 ? numerodapista : 0)]);
		
		if(lockedText) lockedText.SetActiveRecursively(!pistaDesbloqueada[(moedas.Length > 0 ? numerodapista : 0)]);
	}
	
	/// <summary>
	/// Each piece is placed at the current position and rotation, then this object moves to the
	/// piece's locator1 so the next piece starts there. An argument of -1 keeps pistavec as it is
	/// (for example as loaded by CarregaPistaF).
	/// </summary>
	void GeraPistaM(int indicedaspistas) {
		
		GeraPista = false;
		aready =  true;
		float xmax = 0;
		float xmin = 0;
		float zmax = 0;
		float zmin = 0;

		if(Paidetodos){
			Paidetodos.transform.position = largadapivo.transform.position;
		}else{
			Paidetodos = new GameObject("Paidetodos");
		}

		//the map converted to an int array; -1 builds the loaded pistavec
		if(indicedaspistas >= 0) pistavec = PlayerPrefsX.ConvertStringtoIntArray(Pistas[indicedaspistas]);

		positione = transform.position;
		
		rotatione = transform.rotation;

		for(int k = 0;k < pistavec.Length; k++){
			// Null entries in pecas are skipped, and that slot of pecascolocadas is left
			// untouched.
			if(pecas[pistavec[k]]){
				pecascolocadas[k] = Instantiate(pecas[pistavec[k]], positione, rotatione) as GameObject;
				//add a number to the piece name, in case the piece is repeated
				pecascolocadas[k].name += k;
					
				// A piece of index 10 has its joint2 detached to the world origin with zero
				// rotation; it is stored in child so that MataPistaF destroys it.
				if(pistavec[k] == 10){

					child = pecascolocadas[k].transform.FindChild("joint2").transform;

					child.transform.parent = null;
					child.position = Vector3.zero;
					child.transform.rotation = Quaternion.Euler(rotacaoinicial);
					

					//take next locator1 position
					positione = pecascolocadas[k].transform.FindChild("locator1").transform.position;
				}
				// The bounds start at 0, so the origin always falls inside them.
				if(pecascolocadas[k].transform.position.x > xmax) xmax = pecascolocadas[k].transform.position.x;
				if(pecascolocadas[k].transform.position.x < xmin) xmin = pecascolocadas[k].transform.position.x;
				if(pecascolocadas[k].transform.position.z > zmax) zmax = pecascolocadas[k].transform.position.z;
				if(pecascolocadas[k].transform.position.z < zmin) zmin = pecascolocadas[k].transform.position.z;
				
				positione = pecascolocadas[k].transform.Find("locator1").transform.position;

				if(pecascolocadas[k].transform.Find("locator1") != null){
					angulo = pecascolocadas[k].transform.Find("locator1").transform.rotation.eulerAngles;
					rotatione = Quaternion.Euler(angulo);
				}
				
				//set track to next locator1 position
				transform.position = positione;
				transform.rotation = rotatione;

				//set track to its parent
				pecascolocadas[k].transform.parent = Paidetodos.transform;
			}
		}
	
		// Centre of the bounds: x from -4 to 10 puts centro at x 3.
		centro.position = new Vector3((xmax+xmin)/2,0,(zmax+zmin)/2);
	}

	/// <summary>
	/// Resets this object to largadapivo with zero rotation and destroys the placed pieces,
	/// Paidetodos and the detached joint, then creates a new Paidetodos so the next build has a
	/// parent.
	/// </summary>
	void MataPistaF () {
		
		MataPista = false;
		aready = false;
		positione = largadapivo.transform.position;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		transform.position = largadapivo.transform.position;
		for(int i = 0;i < pistavec.Length; i++){
			if(pecas[pistavec[i]]){
				DestroyImmediate(pecascolocadas[i]);
			}
		}

		DestroyImmediate(Paidetodos);

		if(child){
			DestroyImmediate(child.gameObject);
		}
	
		if(!Paidetodos){
			Paidetodos = new GameObject("Paidetodos");
		}
	}

	void GravaPistaF () {
		GravaPista = false;
		PlayerPrefsX.SetIntArray(Pistanome, pistavec);
	}

	/// <summary>
	/// If the key is absent, pistavec keeps its current contents.
	/// </summary>
	void CarregaPistaF () {
		CarregaPista = false;
		if(PlayerPrefs.HasKey(Pistanome)){
			pistavec = PlayerPrefsX.GetIntArray(Pistanome);
		}
	}

	/// <summary>
	/// GeraPistaM and MataPistaF clear their own flags, so after a load the build and destroy
	/// blocks are skipped and the frame goes on to rotate centro.
	/// </summary>
	void Update () {
		if (GravaPista) {
			GravaPistaF();
			return;
		}
		if(CarregaPista){
			MataPistaF();
			CarregaPistaF();
			GeraPistaM(-1);
		}
		if (GeraPista) {
			MataPistaF();
			GeraPistaM(numerodapista);
			return;
		}
		
		if (MataPista) {
			MataPistaF();
			return;
		}
		
		if(centro)centro.transform.RotateAroundLocal(Vector3.up, Time.deltaTime/5);
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			
			back();
		}
	}
	
	void next () {
		
		if(paidasMoedas != null){
			
			paidasMoedas.gameObject.SetActiveRecursively(false);
			paidasMoedas.gameObject.active = true;
		}
		
		// The index stops at the last track, and the next arrow is hidden there.
		if(numerodapista+1 < Pistas.Length){
			numerodapista++;
		}
		if(numerodapista+1 == Pistas.Length){
			
			setaNext.SetActiveRecursively(false);
		}
		
		setaPrev.SetActiveRecursively(true);
		
		if(moedas.Length > 0){
			bestTime.Text =  HTRUtils.FmtTime(MainScript.MelhoresTempos[dificuldadeindexajust+numerodapista]);
		
			int coloca = MainScript.Colocacoes[dificuldadeindexajust+numerodapista]-1;
			moedas[(coloca >= 0 ? coloca : 3)].active = true;
			
			botaoRace.SetActiveRecursively(pistaDesbloqueada[numerodapista]);
			lockedText.SetActiveRecursively(!pistaDesbloqueada[numerodapista]);
		}
		
		
		// The track is not built here; Update rebuilds it on the next frame.
		GeraPista = true;
	}
	
	void  prev() {
		
		if(paidasMoedas != null){
			
			paidasMoedas.gameObject.SetActiveRecursively(false);
			paidasMoedas.gameObject.active = true;
		}
		
		if(numerodapista > 0){
			numerodapista--;
		}
		
		if(numerodapista == 0){
			setaPrev.SetActiveRecursively(false);
		}
		
		setaNext.SetActiveRecursively(true);
		
		
		if(moedas.Length > 0){
			bestTime.Text =  HTRUtils.FmtTime(MainScript.MelhoresTempos[dificuldadeindexajust+numerodapista]);
		
			int coloca = MainScript.Colocacoes[dificuldadeindexajust+numerodapista]-1;
			moedas[(coloca >= 0 ? coloca : 3)].active = true;
			
			botaoRace.SetActiveRecursively(pistaDesbloqueada[numerodapista]);
			lockedText.SetActiveRecursively(!pistaDesbloqueada[numerodapista]);
		}
		
		
		GeraPista = true;
	}
	
	/// <summary>
	/// With coins, the menu panel is CHAMPIONSHIP below offset 14 and RACE from 14 up; without
	/// coins it is RECORDS.
	/// </summary>
	void back() {
		
		if(paidasMoedas != null){
			if(dificuldadeindexajust < 14)
				MenuInicial.painelInicial = "CHAMPIONSHIP";
			else
				MenuInicial.painelInicial = "RACE";
		}else
			MenuInicial.painelInicial = "RECORDS";
		
		LoadingManager.nextLevel = "Menu";
		Application.LoadLevel(MainScript.loading);
	}
	
	void run() {
		
		// The same offset plus track index selects the scene. numerodapista is reset only after it
		// has been read.
		LoadingManager.nextLevel = MainScript.cenasGameplay[numerodapista+dificuldadeindexajust];
		numerodapista = 0;
		Application.LoadLevel(MainScript.loading);
	}
	
	void ViewRecords(){
		
		// The gameplay scene name identifies the track whose records are shown.
		NetworkRecordsView.trackName = MainScript.cenasGameplay[numerodapista+dificuldadeindexajust];
		NetworkRecordsView.bestLap = null;
		
		LoadingManager.nextLevel = "Records";
		Application.LoadLevel(MainScript.loading);
	}
}
