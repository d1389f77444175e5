/*
 * Collects a diamond on Player contact, adding to the stored counts and refreshing the counter.
 */
using UnityEngine;

public class Diamond : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // Disabled first so one diamond counts once; shrinking to zero hides it while its
            // sound keeps playing.
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("diamonds", PlayerPrefs.GetInt("diamonds") + 1);
            Diamonds.current.UpdateUI();
            transform.localScale = Vector2.zero;
            PlayerPrefs.SetInt("gatherDiamonsd", PlayerPrefs.GetInt("gatherDiamonsd") + 1);
        }
    }
}
