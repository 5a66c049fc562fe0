using UnityEngine;

public class DaldadorSendInfoScript : MonoBehaviour {
}
