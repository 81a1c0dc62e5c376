// Stand-in for the EZGUI interface kit: only what the game's scripts call.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text;
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { TAP, PRESS }
}

public class UIButton : MonoBehaviour
{
	public POINTER_INFO.INPUT_EVENT whenToInvoke;
}

public class UIBtnChangePanel : MonoBehaviour
{
	public POINTER_INFO.INPUT_EVENT whenToInvoke;
}

// Its panels are the child objects of its own; it starts on the first one.
public class UIPanelManager : MonoBehaviour
{
	private GameObject atual;

	public GameObject CurrentPanel
	{
		get { return atual ?? transform.filhos[0].gameObject; }
	}

	public void BringIn(string panelName)
	{
		atual = transform.Find(panelName).gameObject;
	}
}
