/*
 * Moves this object under FadingGroup.current at Start so it fades with that group.
 */
using UnityEngine;

public class JoinFadingGroup : MonoBehaviour {

	private void Start () {
		transform.SetParent(FadingGroup.current.transform);
	}
}
