/*
 * Runs the player and the level: while hp is above zero it moves the player with W, A, S and D
 * inside fixed bounds, fires shots on Space, updates the elapsed-time text and spawns enemy waves
 * every 3 seconds. A trigger contact with an enemyFire or enemy1 object sets hp to 0, moves the
 * player off screen and records the hit time in delay1s and createEnemyByTime. Update then plays
 * the game-over clip about 1.1 s later and loads the "menu" scene 4 s after the hit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playerControl : MonoBehaviour
{
    private float hp = 100;
    public float speed = 13f;
    public GameObject canvas;
    public GameObject player;
    public GameObject fire;

    public GameObject enemy1, enemy2, enemyFire;
    public double killCount;
    private float timeCount;

    public AudioClip biu;
    public AudioClip deadthAudio;
    public AudioClip gameOver;
    private AudioSource audio;

    /// <summary>
    /// Set to the hit time on death and to 100000 once the game-over clip starts, so the clip check
    /// passes only once.
    /// </summary>
    private float delay1s;
    public float fireCD;
    /// <summary>
    /// Time of the last wave; after death it is reused as the hit time for the 4-second return to
    /// the menu.
    /// </summary>
    private float createEnemyByTime;

    private Text timeCountText;
    private Text killCountText;

    public Sprite left;
    public Sprite right;
    public Sprite mid;

    // Start is called before the first frame update
    void Start()
    {
        timeCountText = GameObject.Find("TextTimeCount").GetComponent<Text>();
        killCountText = GameObject.Find("TextKillCount").GetComponent<Text>();
        timeCountText.text = "0";
        killCountText.text = "0";
        audio = GetComponent<AudioSource>();
        audio.clip = biu;
        delay1s = 1000;
        fireCD = Time.timeSinceLevelLoad;
        createEnemyByTime = 0;
        player.transform.position = new Vector3(-260, -460, 0);  
    }

    // Update is called once per frame
    void Update()
    {
        /* If player is alive */
        if (hp > 0)
        {
            /* Handle the time display and reset the transform component infomation of the player*/
            timeCountText.text = Time.timeSinceLevelLoad.ToString();
            // Sprite and scale go back to the mid pose every frame, so the left or right pose set
            // below lasts only while A or D is held.
            player.gameObject.GetComponent<SpriteRenderer>().sprite = mid;
            player.transform.localScale = new Vector3(40, 40, 40);

            /* handle the keyboard operation by the user */
            if (Input.GetKey(KeyCode.W) && player.transform.position.y < 460)

                player.gameObject.transform.Translate(new Vector3(0, 1 * speed * Time.deltaTime, 0), gameObject.transform);
            // Each bound is checked before the move, so a step can cross the limit by up to speed
            // times deltaTime, e.g. 13 × 0.02 = 0.26 units at 50 frames per second.
            if (Input.GetKey(KeyCode.S) && player.transform.position.y > -460)
                player.gameObject.transform.Translate(new Vector3(0, -1 * speed * Time.deltaTime, 0), gameObject.transform);
            if (Input.GetKey(KeyCode.A) && player.transform.position.x > -260)
            {
                player.gameObject.GetComponent<SpriteRenderer>().sprite = left;
                player.gameObject.transform.localScale = new Vector3(88, 88, 20);
                player.gameObject.transform.Translate(new Vector3(-1 * speed * Time.deltaTime, 0, 0), gameObject.transform);
            }
            if (Input.GetKey(KeyCode.D) && player.transform.position.x < 260)
            {
                player.gameObject.GetComponent<SpriteRenderer>().sprite = right;
                player.gameObject.transform.localScale = new Vector3(88, 88, 20);
                player.gameObject.transform.Translate(new Vector3(1 * Time.deltaTime * speed, 0, 0), gameObject.transform);
            }

            /* Fire shoot */
            if (Input.GetKey(KeyCode.Space))
            {
                // Shots come at most every 0.15 s; a shot at 2.00 s allows the next only on the
                // first frame after 2.15 s.
                if (Time.timeSinceLevelLoad - fireCD > 0.15)
                {
                    GameObject temp = (GameObject)Instantiate(fire, new Vector3(player.transform.position.x,
                                                                    player.transform.position.y,
                                                                    player.transform.position.z),
                                                                    Quaternion.identity);
                    temp.transform.Rotate(0, 0, -45);
                    temp.transform.localScale = new Vector3(20, 20, 20);

                    Destroy(temp, 6);
                    fireCD = Time.timeSinceLevelLoad;
                }
                // The biu sound restarts whenever it is not playing while Space is held, even
                // between shots still on cooldown.
                audio.clip = biu;
                if(!audio.isPlaying)
                    audio.Play();
            }

            /* Create enemy and create the difficulty by two combinations of enemy and different stage*/
            if (Time.timeSinceLevelLoad < 10)
            {
                // Before 10 s, two enemy1 every 3 s, one in x -260 to -1 and one in 0 to 199,
                // since the integer Random.Range excludes its maximum.
                if (Time.timeSinceLevelLoad - createEnemyByTime > 3)
                {
                    Instantiate(enemy1, new Vector3(Random.Range(-260, 0), 510, 0), Quaternion.identity);
                    Instantiate(enemy1, new Vector3(Random.Range(0, 200), 510, 0), Quaternion.identity);
                    createEnemyByTime = Time.timeSinceLevelLoad;
                }
            }
            else if (Time.timeSinceLevelLoad > 10 && Time.timeSinceLevelLoad - createEnemyByTime > 3)
            {
                Instantiate(enemy2, new Vector3(Random.Range(-260, -210), 510, 0), Quaternion.identity);
                Instantiate(enemy2, new Vector3(Random.Range(-190, -100), 510, 0), Quaternion.identity);
                Instantiate(enemy2, new Vector3(Random.Range(-80, -10), 510, 0), Quaternion.identity);

                Instantiate(enemy1, new Vector3(Random.Range(10, 80), 510, 0), Quaternion.identity);
                Instantiate(enemy2, new Vector3(Random.Range(100, 190), 510, 0), Quaternion.identity);
                Instantiate(enemy2, new Vector3(Random.Range(210, 260), 510, 0), Quaternion.identity);
                createEnemyByTime = Time.timeSinceLevelLoad; 
            }
        }
        else
        {
            /* Play deadth audio and play the game over audio */
            if ( Time.timeSinceLevelLoad - delay1s > 1.1)
            {
                // 100000 keeps the condition false for the rest of the level, so the game-over
                // clip starts once.
                delay1s = 100000;
                audio.clip = gameOver;
                audio.Play();
            }
            else
            { 
                /* Back to the menu after 4 seconds */
                if (Time.timeSinceLevelLoad - createEnemyByTime > 4)
                    SceneManager.LoadScene("menu");
            }
        }
    }

    /* If the player get the fire from the enemy, set the player cannot move, and back to the initial position */
    void OnTriggerEnter2D(Collider2D other)
    { 
        if (other.gameObject.tag == "enemyFire")
        { 
            delay1s = Time.timeSinceLevelLoad;
            Destroy(other.gameObject);
            audio.clip = deadthAudio;
            audio.Play();
            // Moving the player to (-900, 3000) takes it out of view, and hp = 0 stops the alive
            // branch of Update.
            player.transform.position = new Vector3(-900, 3000, 0);

            timeCount = Time.timeSinceLevelLoad;
            hp = 0;
            createEnemyByTime = Time.timeSinceLevelLoad;
        }

        /* If the player collider with the enemy */
        if (other.gameObject.tag == "enemy1")
        { 
            delay1s = Time.timeSinceLevelLoad;
            Destroy(other.gameObject);
            audio.clip = deadthAudio;
            audio.Play();
            player.transform.position = new Vector3(-900, 3000, 0);
            timeCount = Time.timeSinceLevelLoad;
            hp = 0;
            createEnemyByTime = Time.timeSinceLevelLoad;
        }
    }
}
