using UnityEngine;

public class MenuInicial : MonoBehaviour {
	
	//panel to open the menu on, chosen by the screen that loads the menu
	public static string painelInicial = null;
	
	public UIPanelManager panelManager;
	
	void Start () {
		if(painelInicial != null){
			panelManager.BringIn(painelInicial);
		}
	}
}
