/*
 * Ticking Executaae, even in the editor, makes the next Update set every UIBtnChangePanel and
 * UIButton that FindObjectsOfType returns to invoke on PRESS.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TRocaCoisadaEZgui : MonoBehaviour {

	public bool Executaae;
	
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
	if(Executaae){
			// Cleared first so the sweep runs once per tick.
			Executaae = false;
			UIBtnChangePanel[] scripts = FindObjectsOfType(typeof(UIBtnChangePanel)) as UIBtnChangePanel[];
			
			foreach(UIBtnChangePanel b in scripts){
				b.whenToInvoke = POINTER_INFO.INPUT_EVENT.PRESS;
			}
			
			UIButton[] scripts1 = FindObjectsOfType(typeof(UIButton)) as UIButton[];
			
			foreach(UIButton v in scripts1){
				v.whenToInvoke = POINTER_INFO.INPUT_EVENT.PRESS;
			}
		}
	}
}
