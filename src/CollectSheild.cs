/*
 * When the viking enters its trigger, it adds a point and destroys itself.
 */
using UnityEngine;

public class CollectSheild : MonoBehaviour {
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "viking")
        {
            ScoringSystem.score++;
            Destroy(this.gameObject);
        }
    }
}
