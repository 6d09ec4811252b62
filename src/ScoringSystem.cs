/*
 * Holds the run's shared static score and time, which other scripts change, and rewrites both
 * labels from them every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoringSystem : MonoBehaviour {
    public GameObject scoreText;
    public GameObject timeText;
    public static int score;
    public static float time;

    void Update () {
        scoreText.GetComponent<Text>().text = "Score: " + score.ToString();
        timeText.GetComponent<Text>().text = "Time: " + time.ToString();
	}
}
