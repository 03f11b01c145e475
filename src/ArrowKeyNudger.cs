using UnityEngine;

/// <summary>
/// Moves this object with the arrow keys by 0.15 units per check, not scaled by deltaTime.
/// </summary>
public class ArrowKeyNudger : MonoBehaviour
{ 
    private double moveSpeed = 0.15;
    public GameObject SpawnMarker;

    // Start is called before the first frame update
    void Start()
    { 
    }

    void OnGUI()
    { 
        // OnGUI runs once per GUI event, several times per frame, so move only on the repaint,
        // once a frame.
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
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

    // Update is called once per frame
    void Update()
    {
        
    }
}
