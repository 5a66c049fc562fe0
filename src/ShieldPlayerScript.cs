using UnityEngine;

public class ShieldPlayerScript : MonoBehaviour {

	public static bool active;
}
