/*
 * Drifts a cloud horizontally back and forth across the screen at a random scale, direction and
 * speed, turning around once it passes the screen edge.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{

    public Vector3 target;
    public float speed;
    int dir;

    void Start()
    {
        transform.localScale *= Random.Range(0.3f, 1);
        dir = Random.value > 0.5f ? -1 : 1;
        speed = Random.Range(0.02f, speed);
        // Targets 3 units beyond the edge but turns at 2 units beyond it, so it reverses before
        // arriving; with _screenLimit.x of 8, it heads to 11 and turns past 10.
        target = new Vector3(dir * (Helper._screenLimit.x + 3), transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, step);
        if (WentOutOfScreen())
        {
            dir *= -1;
            target = new Vector3(dir * (Helper._screenLimit.x + 3), transform.position.y, transform.position.z);
        }
    }

    bool WentOutOfScreen()
    {
        if (dir == -1)
        {
            if (transform.position.x < -(Helper._screenLimit.x + 2))
            {
                return true;
            }
        }
        else
        {
            if (transform.position.x > Helper._screenLimit.x + 2)
            {
                return true;
            }
        }
        return false;
    }
}
