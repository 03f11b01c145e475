/*
 * Drives one enemy: each frame it moves along its local down axis at speed, fires an enemyFire
 * copy every 2 seconds, loses 10 hp per player shot it touches, and at zero hp runs a timed death
 * sequence that plays a sound, parks it at x = -600, adds one to the kill counter text and then
 * destroys it. Each enemy is also destroyed 50 seconds after its Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyControl : MonoBehaviour
{
    public float hp;
    public GameObject enemy1;
    public GameObject enemyFire;
    private float currentTime;
    private float selfDestoryTime;
    private float destoryAudioTime;
    /// <summary>
    /// Death stage: 0 before death, 1 while the sound plays, 2 once the enemy is parked and
    /// counted.
    /// </summary>
    private int destoryAudioInt;
    public Text killCountText;
    private double killCount;
    private backgroundControl mybackground;
    private AudioSource deathAudio;

    // Start is called before the first frame update
    void Start()
    {
        killCountText = GameObject.Find("TextKillCount").GetComponent<Text>();
        // Each hit takes 10, so the third playerFire contact brings 30 hp to 0 and starts the
        // death sequence.
        hp = 30;
        currentTime = Time.timeSinceLevelLoad;
        selfDestoryTime = Time.timeSinceLevelLoad;
        destoryAudioTime = Time.timeSinceLevelLoad;
        mybackground = FindObjectOfType(typeof(backgroundControl)) as backgroundControl;
        deathAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        /* Handle the death animation */
        if (hp < 0 || hp == 0)
        {
            if (destoryAudioInt == 0)
            {
                destoryAudioTime = Time.timeSinceLevelLoad;
                destoryAudioInt = 1;
                deathAudio.Play();
            }
            else if(destoryAudioInt == 1 && Time.timeSinceLevelLoad - destoryAudioTime < 0.15) { }
            else if (destoryAudioInt == 1)
            {
                // Reached on the first frame at least 0.15 s after death; moving to stage 2 makes
                // the kill count go up only once.
                destoryAudioInt = 2;
                enemy1.transform.position = new Vector3(-600, 0, 0);
                // The count lives in the UI text that playerControl resets, so it is parsed,
                // incremented and written back.
                killCount = int.Parse(killCountText.text) + 1;
                killCountText.text = killCount.ToString();
            }
            else if (Time.timeSinceLevelLoad - destoryAudioTime > 0.15 &&
                Time.timeSinceLevelLoad - destoryAudioTime < 1) { }
            else if (Time.timeSinceLevelLoad - destoryAudioTime > 1)
            {  
                Destroy(enemy1);
            }
        }
        /* Handle the shoot fire */
        if(Time.timeSinceLevelLoad - currentTime > 2 && enemy1.transform.position.x > -500)
        {
            GameObject temp = (GameObject)Instantiate(enemyFire, new Vector3(enemy1.transform.position.x,
                                                                    enemy1.transform.position.y,
                                                                    enemy1.transform.position.z), Quaternion.identity);
            temp.transform.Rotate(0, 0, 90);
            temp.transform.localScale = new Vector3(40, 40, 40);
            Destroy(temp, 10);
            currentTime = Time.timeSinceLevelLoad;
        }
        gameObject.transform.Translate(new Vector3(0, -1 * speed * Time.deltaTime, 0), gameObject.transform);
        /* Self destory after 50 seconds */
        if (Time.timeSinceLevelLoad - selfDestoryTime > 50)
        {  
            Destroy(enemy1);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    { 
        /* if the enemy get the fire from the player, reduce the hp of the enemy */
        if (other.gameObject.tag == "playerFire")
        { 
            hp -= 10;
            Destroy(other.gameObject);
        } 
    }

    public float speed = 20f;
}
