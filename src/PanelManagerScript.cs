using UnityEngine;

/// <summary>
/// One per scene. Passes the back key on to the open panels.
/// </summary>
public class PanelManagerScript : MonoBehaviour {

	public static bool alwaysHide;

	public delegate void EscapeAction();
	public static event EscapeAction OnEscape;

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && OnEscape != null)
			OnEscape();
	}
}
