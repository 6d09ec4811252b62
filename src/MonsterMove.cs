using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterMove : MonoBehaviour {
    public Transform player;
    public PlayerMovement pm;
    /// <summary>
    /// Static so that PlayerMovement can raise it; Start sets it back to 5 for each run.
    /// </summary>
    public static float speed = 5;
    private CharacterController charCon;

    private void Start()
    {
        charCon = GetComponent<CharacterController>();
        speed = 5;
    }

    void Update () {
        // The monster stays still until the player presses Return.
        if (pm.play)
        {
            transform.LookAt(player);
            transform.position += transform.forward * speed * Time.deltaTime;
        }
    }
    /// <summary>
    /// Any trigger contact with the object named "viking" ends the run.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "viking")
        {
            GameOver();
        }
    }
    void GameOver()
    {
        SceneManager.LoadScene(3);
    }
}
