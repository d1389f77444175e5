/*
 * Drops a bomb or bird at a set percentage above the player's maximum falling speed and
 * deactivates it once it leaves the screen. A bomb also drifts right at a fifth of that speed.
 * Each enable plays its sound, resets the Manager's jump counter for its type and rolls the jump
 * count for its next appearance.
 */
using UnityEngine;

public class FallingAntagonist : MonoBehaviour {

	public enum FallerType { Bomb, Bird }
	public FallerType type = FallerType.Bomb;

	[Range(0, 100)]
	public int FasterThanPlayerByPercent;

	[Header("Appearance by number of jumps")]
	public int minAppearance;
	public int maxAppearance;

	[HideInInspector]
	public Vector3 target;

	private float speed;

	void Start () {
		// Example: a max falling speed of 10 at 20% gives 12.
		speed = Player.current.maxFallingSpeed * (1f + FasterThanPlayerByPercent * 0.01f);
	}

	void OnEnable () {
		GetComponent<AudioSource> ().Play ();
		if (type == FallerType.Bomb) {
			Manager.currBombCount = 0;
			// Random.Range on ints excludes the maximum, so the roll lies between minAppearance
			// and maxAppearance minus 1.
			Manager.nextBombInit = Random.Range (minAppearance, maxAppearance);
		} else {
			Manager.currBirdCount = 0;
			Manager.nextBirdInit = Random.Range (minAppearance, maxAppearance);
		}
	}

	void Update () {

		Vector3 moveDir = transform.TransformDirection (Vector3.down * speed);

		if (type == FallerType.Bomb) {
			moveDir = new Vector3 (speed * 0.2f, -speed, 0);
		}
		
		if (!IsOutOfScreen ()) {
			transform.Translate (moveDir * Time.deltaTime);
		} else {
			gameObject.SetActive (false);
		}

	}

	bool IsOutOfScreen () {
		// Allows one unit of margin beyond either side edge and below screenLimit.y.
		return Mathf.Abs (transform.position.x) > Mathf.Abs (Helper._screenLimit.x) + 1 || transform.position.y < Helper._screenLimit.y - 1;
	}
}
