using UnityEngine;

public class playerFire : MonoBehaviour
{
    public float speed = 14f;
    public GameObject fire;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        /* Move the fire to the right side of the players, making the player fire in an angle */
        fire.gameObject.transform.Translate(new Vector3(-1 * speed * Time.deltaTime, 1 * speed * Time.deltaTime, 0), gameObject.transform);
        // Shots past y = 490 are removed at once instead of waiting for the 6 second timer.
        if (fire.transform.position.y > 490)
        {
            Destroy(fire);
        }
    }
}
