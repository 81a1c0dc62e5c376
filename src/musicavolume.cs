/*
 * Applies the saved music volume at start, then enables the AudioSource once more than tempo
 * seconds of frame time have accumulated.
 */
using UnityEngine;

public class musicavolume : MonoBehaviour {
	
	float count;
	public float tempo = 1.0f;
	
	void Start () {
		
		// Without a saved key, MainScript's current value is used.
		if(PlayerPrefs.HasKey("volumemusic")){
			MainScript.volumemusic = PlayerPrefs.GetFloat("volumemusic");
		}
		
		audio.volume = MainScript.volumemusic;
	}
	
	
	
	void Update () {
	
		if(count > tempo){
			audio.enabled = true;
		
		}else{
			count += Time.deltaTime;
		}
	
	
	}
	
	
	
}
