using UnityEngine;

public class enemyFireFollowScript : MonoBehaviour
{
    public GameObject enemyFire;
    private GameObject player;
    private Vector3 playerLocation;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an object tagged Player when spawned; otherwise player is null and the next
        // line throws.
        player = GameObject.FindGameObjectWithTag("Player");
        playerLocation = player.transform.position;
        /* Rotate the fire in the gameObject to the player, and move forward */
        float angle = Vector3.Angle(new Vector3(playerLocation.x - transform.position.x,
                                        playerLocation.y - transform.position.y,
                                        0), new Vector3(0, -900, 0));
        if (playerLocation.x < transform.position.x)
            enemyFire.transform.Rotate(0, 0, -angle);
        else
            enemyFire.transform.Rotate(0, 0, angle);


    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local negative x; this relies on the 90 degree spawn rotation to point that
        // axis downwards before aiming.
        enemyFire.gameObject.transform.Translate(new Vector3(-1 * speed * Time.deltaTime, 0, 0), gameObject.transform); 
    }

    public float speed = 14f;
}
