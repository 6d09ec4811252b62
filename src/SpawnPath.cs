/*
 * While the run is on, it appends one path tile every timeOffset seconds, distBetween units past
 * the previous one, with a coin above it and sometimes a fence. The path heads along mainD, and a
 * 20% chance swaps mainD and otherD, so it alternates between +z and +x. state flips with each
 * swap and chooses the fence rotation.
 */
using UnityEngine;

public class SpawnPath : MonoBehaviour {
    public GameObject path;
    public GameObject refObj;
    public GameObject fence1;
    public GameObject coin;

    public PlayerMovement pm;
    public float timeOffset = 1;
    public float distBetween = 7;
    public bool state;

    private Vector3 prevPos;
    private Vector3 mainD = new Vector3(0, 0, 1);
    private Vector3 otherD = new Vector3(1, 0, 0);
    private float startTime;
    private Vector3 direction;
    
    void Start () {
        prevPos = refObj.transform.position;
        startTime = Time.time;
        state = true;
    }

    void Update () {
        if (Time.time - startTime > timeOffset && pm.play)
        {
            Vector3 pathPos;
            Vector3 pickupPos;
            if (Random.value < 0.8)
            {
                direction = mainD;
            }
            else {
                state = !state;
                Vector3 old = mainD;
                direction = otherD;
                mainD = direction;
                otherD = old;
            }
            pathPos = prevPos + distBetween * direction;
            pickupPos = prevPos + distBetween * direction;
            pickupPos.y += 2;
            // Resetting here limits spawning to one tile per timeOffset; with the defaults the
            // path grows about 7 units a second.
            startTime = Time.time;
            // Two separate draws, so about 0.2 × 0.98 ≈ 19.6% of tiles get a fence, and the coin
            // is raised 2 more to clear it.
            if(Random.value < 0.2 && Random.value > 0.02)
            {
                if (state)
                {
                    Instantiate(fence1, pathPos, Quaternion.Euler(0, 0, 0));
                    pickupPos.y += 2;
                }
                else
                {
                    Instantiate(fence1, pathPos, Quaternion.Euler(0, 90, 0));
                    pickupPos.y += 2;
                }

            }
            // About 2% of the time no tile is placed, but prevPos still advances and leaves a gap;
            // the coin is raised another 2.
            if(Random.value > 0.02)
            {
                Instantiate(path, pathPos, Quaternion.Euler(0, 0, 0));
                Instantiate(coin, pickupPos, Quaternion.Euler(0, 0, 0));
            }
            else
            {
                pickupPos.y += 2;
                Instantiate(coin, pickupPos, Quaternion.Euler(0, 0, 0));
            }
            prevPos = pathPos;
        }
	}
}
