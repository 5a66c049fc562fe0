using UnityEngine;

public class GameCenterScript : MonoBehaviour {
}
