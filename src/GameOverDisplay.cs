/*
 * Fills the game-over labels from the finished run, updates the session record kept in MainMenu,
 * picks a message, and then clears the run totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverDisplay : MonoBehaviour {
    public GameObject scoreText;
    public GameObject timeText;
    public GameObject logText;
    public GameObject highScoreText;

    void Start () {
        scoreText.GetComponent<Text>().text = "Score: " + ScoringSystem.score.ToString();
        timeText.GetComponent<Text>().text = "Time: " + ScoringSystem.time.ToString();
        // The record changes only when both score and time beat it; for example, a record of 10
        // and 30 s against a run of 12 and 25 s gives the so-close message and keeps the record.
        if (ScoringSystem.score > MainMenu.highScore && ScoringSystem.time > MainMenu.topTime)
        {
            MainMenu.highScore = ScoringSystem.score;
            MainMenu.topTime = ScoringSystem.time;
            logText.GetComponent<Text>().text = "New High Score!! ";
        }
        else if(ScoringSystem.time > MainMenu.topTime || ScoringSystem.score > MainMenu.highScore)
            logText.GetComponent<Text>().text = "Good Job!! So close to breaking the high score... ";
        else
            logText.GetComponent<Text>().text = "Try harder next time... ";
        highScoreText.GetComponent<Text>().text = "High Score: " + MainMenu.highScore.ToString() + "   Time: " + MainMenu.topTime.ToString();
		// Cleared only after every label has been written from them.
		ScoringSystem.score = 0;
        ScoringSystem.time = 0;
	}
}
