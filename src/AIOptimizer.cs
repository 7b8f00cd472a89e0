/*
 * Each frame, hides every listed car farther than range from the main camera and shows it again
 * once it comes back within range.
 */
using UnityEngine;

public class AIOptimizer : MonoBehaviour
{
    public Transform[] cars;
    public float range = 80f;
    void Start()
    {
        // Squared once so distances can be compared against squared magnitudes without a square
        // root; 80 becomes 6400.
        range = range * range;
    }

    // Update is called once per frame
    void Update()
    {
        CheckAll();
    }
    void CheckAll()
    {
        Transform cam = Camera.main.transform;
        foreach (Transform car in cars)
        {
            if(Vector3.SqrMagnitude(cam.position - car.position) > range)
            {
                // Checking activeSelf first skips calling SetActive when the state already
                // matches.
                if (car.gameObject.activeSelf) {
                    car.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!car.gameObject.activeSelf)
                {
                    car.gameObject.SetActive(true);
                }
            }
        }
    }
}
