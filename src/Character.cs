/*
 * Shows the selected character sprite and cycles it with slide animations. Next and Previous play
 * an exit tween and wait for it in real time. They then swap to the neighboring sprite from
 * CharacterSet with wrap-around and publish the name to SelectCharacter. Finally they jump
 * off-screen on the opposite side and play an enter tween. Animator entries 0 and 1 serve Next,
 * and 2 and 3 serve Previous.
 */
using System.Collections;
using UnityEngine;


public class Character : MonoBehaviour
{
	[HideInInspector]
	public Sprite[] characters;

	/// <summary>
	/// Static, so the position in the list is shared by all instances and outlives this object.
	/// </summary>
	private static int index;

	// Use this for initialization
	void Start ()
	{
        characters = ExtInit.Instance.GetComponent<CharacterSet>().characters;

		GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("Characters/" + SelectCharacter.character + "-up");
	}

	public void Next()
	{
		StartCoroutine (enumNext());
	}

	IEnumerator enumNext()
	{
        GetComponent<EaseAnimator>().animations[0].InitiateTween();
		GetComponent<EaseAnimator>().Play(0);

		yield return new WaitForSecondsRealtime(GetComponent<EaseAnimator>().animations[0].duration + 0.1f);

		int i = index;
		i++;

        // Wraps past the end: with 4 sprites, index 3 steps to 0, and Previous from 0 goes to 3.
        if(i > characters.Length - 1)
        {
            i = 0;
        }

		GetComponent<SpriteRenderer>().sprite = characters[i];
		index = i;
        SelectCharacter.character = SelectedCharName();
        SelectCharacter.current.UpdateButton ();
        

		transform.position = new Vector3(5,transform.position.y,transform.position.z);

        GetComponent<EaseAnimator>().animations[1].InitiateTween();
		GetComponent<EaseAnimator>().Play(1);
	}

	public void Previous()
	{
		StartCoroutine (enumPrev());
	}

	IEnumerator enumPrev()
	{
        GetComponent<EaseAnimator>().animations[2].InitiateTween();
		GetComponent<EaseAnimator>().Play(2);

		yield return new WaitForSecondsRealtime(GetComponent<EaseAnimator>().animations[2].duration + 0.1f);

		int i = index;
		i--;

		if(i < 0)
		{
			i = characters.Length - 1;
		}

		GetComponent<SpriteRenderer>().sprite = characters[i];
		index = i;
        SelectCharacter.character = SelectedCharName();
        SelectCharacter.current.UpdateButton ();

		transform.position = new Vector3(-5,transform.position.y,transform.position.z);

        GetComponent<EaseAnimator>().animations[3].InitiateTween();
		GetComponent<EaseAnimator>().Play(3);
	}

    string SelectedCharName()
    {
        Debug.Log(GetComponent<SpriteRenderer>().sprite.name + " <- | -> " + GetComponent<SpriteRenderer>().sprite.name.Replace("-up", string.Empty));
        // Strips the "-up" suffix so the stored name matches the form Start appends "-up" to when
        // loading.
        return (GetComponent<SpriteRenderer>().sprite.name.Replace("-up", string.Empty));
    }
}
