/*
 * Runs the main menu: on start the window is set to 600 by 1000 and then made windowed, key 1 or
 * the start button loads the "level1" scene, key 2 or the exit button quits, and hovering bolds
 * the button label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class buttons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject thisButton;

    // Start is called before the first frame update
    void Start()
    {
        Screen.SetResolution(600, 1000, true);
        Screen.fullScreen = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Alpha1)||Input.GetKey(KeyCode.Keypad1))
            SceneManager.LoadScene("level1");
        if(Input.GetKey(KeyCode.Alpha2)||Input.GetKey(KeyCode.Keypad2))
            Application.Quit();
    }

    public void startLevel1(){
        SceneManager.LoadScene("level1");
    }
    public void exitGame(){
        Application.Quit();
    }

    /// <summary>
    /// The label is bold only while the pointer is over the button; OnPointerExit sets it back to
    /// Normal, and both act on the first Text found under thisButton.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        thisButton.GetComponentInChildren<Text> ().fontStyle=FontStyle.Bold;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        thisButton.GetComponentInChildren<Text>().fontStyle = FontStyle.Normal;
    }
}
