using UnityEngine;

[ExecuteInEditMode]
public class fakeChild : MonoBehaviour {
	
	public Transform pai;
	public Transform filho;
	
	public bool Atualizar = false;
	
	// Use this for initialization
	void Start () {
		
		// Only position is copied, in the editor as well.
		filho.position = pai.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(Atualizar)
			filho.position = pai.position;
	}
}
