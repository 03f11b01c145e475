/*
 * Moves its object with the arrow keys by a fixed 0.15 units per frame for each held key, with no
 * deltaTime scaling, so the distance covered per second depends on the frame rate.
 */
using UnityEngine;

public class control : MonoBehaviour
{

    private double moveSpeed = 0.15;
    public GameObject SpawnObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnGUI()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each key is tested on its own, so two keys held together move diagonally and opposite
        // keys cancel out.
        if (Input.GetKey (KeyCode.LeftArrow))
        {
            Vector3 pos = transform.position;
            pos.x -= (float)moveSpeed;
            transform.position = pos;
        }
        if (Input.GetKey (KeyCode.RightArrow))
        {
            Vector3 pos = transform.position;
            pos.x += (float)moveSpeed;
            transform.position = pos;
        }
        if (Input.GetKey (KeyCode.UpArrow))
        {
            Vector3 pos = transform.position;
            pos.y += (float)moveSpeed;
            transform.position = pos;
        } 
        if (Input.GetKey (KeyCode.DownArrow))
        {
            Vector3 pos = transform.position;
            pos.y -= (float)moveSpeed;
            transform.position = pos;
        }
    }
}
