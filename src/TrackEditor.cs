using UnityEngine;

public class TrackEditor : MonoBehaviour {
	
	//one flag a piece set bought in the store
	public static bool[] extraSetUnlocked = new bool[1];
}
