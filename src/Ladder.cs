/*
 * Ladder piece. Each enable stores the point 5.3 units above it in the static currExtensionPos, so
 * the last enabled ladder wins. A linked fakeDistance is marked fake, given fakeValue, shown and
 * faded.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {

	public static float height = 5.3f;

	public Distance fakeDistance;
	[HideInInspector] public int fakeValue;

	public static Vector3 currExtensionPos;

	private void OnEnable () {
		currExtensionPos = transform.position + new Vector3(0, height, 0);
	}

	private void Start () {
		if (fakeDistance != null) {
			fakeDistance.fake = true;
			fakeDistance.myValue = fakeValue;
			fakeDistance.Show();
			fakeDistance.Fade();
		}
	}
}
