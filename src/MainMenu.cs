/*
 * Button handlers that load scenes by build index. Starting a game or returning to index 0 clears
 * the shared score and time, while highScore and topTime keep the session's best run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
    public static int highScore;
    public static float topTime;
	public void StartGame()
    {
        ScoringSystem.score = 0;
        ScoringSystem.time = 0;
        SceneManager.LoadScene(1);
    }

    public void LoadTutorial()
    {
        SceneManager.LoadScene(2);
    }

    public void ReturntoMain()
    {
        ScoringSystem.score = 0;
        ScoringSystem.time = 0;
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
