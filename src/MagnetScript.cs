/*
 * While the player is inside this trigger and falling, pulls the player's position toward this
 * object on each physics step. The pull stops once the player is grounded or moving up.
 */
using UnityEngine;

public class MagnetScript : MonoBehaviour
{
    public CharacterController player;

    public bool inside;
    public float speed;

    private Transform playerTransform;
    private Transform myTransform;

    private void Awake()
    {
        // Without an object named "Voulpy", player stays unassigned unless it is set in the
        // inspector.
        if(GameObject.Find("Voulpy"))
        {
            player = GameObject.Find("Voulpy").GetComponent<CharacterController>();
            playerTransform = player.GetComponent<Transform>();
        }

        myTransform = GetComponent<Transform>();
    }

    // Use this for initialization
    void Start () {

    }

    void FixedUpdate()
    {
        if (!inside)
            return;

        if (!player.isGrounded)
        {
            if (player.velocity.y < 0)
            {
                // Each step moves a fraction deltaTime*speed of the remaining distance. For
                // example, with 0.02 and a speed of 5, each step covers 10%.
                playerTransform.position = Vector3.Lerp(player.transform.position, myTransform.position, Time.deltaTime * speed);
                return;
            }
            
        }

        // Once the player lands or rises, the pull ends until the trigger is entered again.
        inside = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Any collider entering sets the flag, not only the player.
        inside = true;
    }

    void OnTriggerExit(Collider other)
    {
        inside = false;
    }
}
