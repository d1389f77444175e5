/*
 * Plays its sound each time it is enabled, then after the clip length moves away and deactivates
 * itself.
 */
using UnityEngine;

public class EffectHandler : MonoBehaviour
{

    

    private void OnEnable()
    {
        GetComponent<AudioSource>().Play();
        Invoke("Remove", GetComponent<AudioSource>().clip.length);
    }

    void Remove()
    {
        transform.position = Vector3.one * 100;
        gameObject.SetActive(false);
    }

}
