using UnityEngine;

public class enemyFireScript : MonoBehaviour
{
    public GameObject enemyFire;
    public float speed = 14f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local negative x at speed units per second, so the direction follows the
        // spawn rotation.
        enemyFire.gameObject.transform.Translate(new Vector3(-1 * speed * Time.deltaTime, 0, 0), gameObject.transform);
    }
}
