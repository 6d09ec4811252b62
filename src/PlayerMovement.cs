/*
 * Drives the player through a CharacterController in two modes chosen by play. Before Return is
 * pressed, WASD moves it along world axes relative to a tracked facing, and the arrows turn it by
 * 90°. Afterwards it runs forward on its own and the arrows only turn it. Both modes share the
 * vertical velocity in moveV and the same jump rule. It also advances the shared run time, raises
 * its own speed and MonsterMove's every 10 seconds, and loads scene 3 once its height drops below
 * 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

    private bool turnLeft;
    private bool turnRight;
    private bool jump;

    public bool play;
    /// <summary>
    /// Facing used before play to map WASD to world axes: 0 is +z, 1 is +x, 2 is -z and 3 is -x,
    /// and it wraps within 0 to 3.
    /// </summary>
    public int face;

    public float speed = 7f;
    public float jumpHeight = 10;
    public float gravity = 9.18f;
    /// <summary>
    /// Run time that triggers the next speed step; it grows by 10 with each step.
    /// </summary>
    public float addSpeed = 10;

    private Vector3 moveV = Vector3.zero;
    public GameObject block;
    public GameObject text;
    public GameObject fence;


    private CharacterController myCharCon;

    private void Start()
    {
        play = false;
        myCharCon = GetComponent<CharacterController>();
    }

    void Update()
    {
        // Checked first and returned from, so nothing moves in the frame in which the game-over
        // scene is requested.
        if (transform.position.y < 5)
        {
            GameOver();
            return;
        }
        // For example, once time passes 10, speed goes from 7 to 8 and the threshold becomes 20;
        // at most one step happens per frame.
        if(ScoringSystem.time > addSpeed)
        {
            speed++;
            addSpeed += 10;
            MonsterMove.speed++;
        }

        // Horizontal velocity is rebuilt each frame from held keys, so movement stops as soon as
        // they are released.
        moveV.x = 0;
        moveV.z = 0;
        // moveV.y only carries a jump: it decays at the gravity rate and is clamped at 0, never
        // going negative.
        moveV.y -= gravity * Time.deltaTime;
        if (moveV.y < 0)
        {
            moveV.y = 0;
        }

        // Return starts the run and removes the three start objects; nothing here sets play back
        // to false.
        if(Input.GetKeyDown(KeyCode.Return)){
            play = true;
            Destroy(block);
            Destroy(text);
            Destroy(fence);
        }

        if (play)
        {
            // Run time only accumulates while playing.
            ScoringSystem.time += Time.deltaTime;
            turnLeft = Input.GetKeyDown(KeyCode.LeftArrow);
            turnRight = Input.GetKeyDown(KeyCode.RightArrow);
            jump = Input.GetKeyDown(KeyCode.UpArrow);
            if (turnLeft)
            {
                transform.Rotate(new Vector3(0, -90, 0));
            }
            else if (turnRight)
            {
                transform.Rotate(new Vector3(0, 90, 0));
            }
            // A jump is accepted only once moveV.y is back at 0; with jumpHeight 10 and gravity
            // 9.18, that takes about 1.09 s.
            if (jump && moveV.y == 0)
            {
                moveV.y = jumpHeight;
            }
            // Forward running along the current facing; the jump motion and gravity follow below.
            myCharCon.Move(transform.forward * speed * Time.deltaTime);
        }

        else
        {
            // face changes only in this branch, so during play it keeps the value it had when
            // Return was pressed.
            turnLeft = Input.GetKeyDown(KeyCode.LeftArrow);
            turnRight = Input.GetKeyDown(KeyCode.RightArrow);
            jump = Input.GetKeyDown(KeyCode.UpArrow);
            if (turnLeft)
            {
                transform.Rotate(new Vector3(0, -90, 0));
                face -= 1;
                if (face < 0)
                {
                    face = 3;
                }
            }
            else if (turnRight)
            {
                transform.Rotate(new Vector3(0, 90, 0));
                face += 1;
                if (face == 4)
                {
                    face = 0;
                }
            }
            if (jump && moveV.y == 0)
            {
                moveV.y = jumpHeight;
            }

            // W moves along the facing, S against it, and A and D to its left and right; for
            // example, on face 1 (+x), W gives +x, A gives +z and D gives -z.
            if (Input.GetKey(KeyCode.W))
            {
                switch (face)
                {
                    case 0:
                        moveV.z = speed;
                        break;
                    case 1:
                        moveV.x = speed;
                        break;
                    case 2:
                        moveV.z = speed * -1;
                        break;
                    case 3:
                        moveV.x = speed * -1;
                        break;
                }
            }
            // Keys that share an axis overwrite each other in this order, so W with S on face 0
            // leaves -z; keys on different axes combine into a diagonal.
            if (Input.GetKey(KeyCode.S))
            {
                switch (face)
                {
                    case 2:
                        moveV.z = speed;
                        break;
                    case 3:
                        moveV.x = speed;
                        break;
                    case 0:
                        moveV.z = speed * -1;
                        break;
                    case 1:
                        moveV.x = speed * -1;
                        break;
                }
            }
            if (Input.GetKey(KeyCode.A))
            {
                switch (face)
                {
                    case 1:
                        moveV.z = speed;
                        break;
                    case 2:
                        moveV.x = speed;
                        break;
                    case 3:
                        moveV.z = speed * -1;
                        break;
                    case 0:
                        moveV.x = speed * -1;
                        break;
                }
            }
            if (Input.GetKey(KeyCode.D))
            {
                switch (face)
                {
                    case 3:
                        moveV.z = speed;
                        break;
                    case 0:
                        moveV.x = speed;
                        break;
                    case 1:
                        moveV.z = speed * -1;
                        break;
                    case 2:
                        moveV.x = speed * -1;
                        break;
                }
            }
        }
        // Runs every frame, once, both before and during play.
        myCharCon.Move(moveV * Time.deltaTime);
        // SimpleMove with zero velocity adds only the controller's own gravity, which supplies the
        // falling that moveV.y never does.
        myCharCon.SimpleMove(Vector3.zero);
    }

    void GameOver()
    {
        SceneManager.LoadScene(3);
    }
}
