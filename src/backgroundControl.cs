using UnityEngine;

public class backgroundControl : MonoBehaviour
{
    public AudioSource clip;

    // Start is called before the first frame update
    void Start()
    {
        clip = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves down at speed units per second in the object's own local axes, so a rotated
        // background scrolls along its rotation.
        gameObject.transform.Translate(new Vector3(0, -1 * speed * Time.deltaTime, 0), gameObject.transform);
    }

    public float speed = 14f;

    public void playDestorySound()
    {
        clip.Play();
    }
}
