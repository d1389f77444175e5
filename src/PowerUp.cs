using UnityEngine;

/// <summary>
/// Pickup that keeps the diver unharmed for its duration; the Player runs the time down.
/// </summary>
public class PowerUp : MonoBehaviour
{
    public static float remainningDuration;
    public float duration = 5;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<AudioSource>().Play();
            transform.localScale = Vector2.zero;
            remainningDuration = duration;
        }
    }
}
