/*
 * Shows the session's best score and time, held in MainMenu's statics, once at scene start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMenu : MonoBehaviour {
    public GameObject highScoreText;
    
    void Start () {
        highScoreText.GetComponent<Text>().text = "High Score: " + MainMenu.highScore.ToString() + "   Time: " + MainMenu.topTime.ToString();
    }
}
