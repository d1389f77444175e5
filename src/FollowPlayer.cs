/*
 * Locks the camera to the player's height minus an offset on each LateUpdate once the game is
 * ready, while keeping its own x and z. Init starts a coroutine that returns the camera to the
 * starting height. Short trips glide there in 0.2 s. Trips over 10 units raise OnFarTraject, wait
 * for the FadingGroup fade-out, jump the camera and raise OnCamInPlace. With afterdeath, the move
 * first waits until Player.health is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public delegate void Tracker ();
	/// <summary>
	/// Static delegates, so subscribers such as FadingGroup need no reference to the camera.
	/// </summary>
	public static Tracker OnFarTraject;
	public static Tracker OnCamInPlace;

	Transform player;
	float x;
	float y;
	float z;

	public float offset;
	public static float startingHeight;

	public static FollowPlayer current;

	void Awake () {
		// Example: a starting height of 20 with an offset of 3 gives 17, which lies inside the
		// clamp range 0..25.
		transform.position = new Vector3 (transform.position.x, 
			Mathf.Clamp (Player.startingHeight - offset, 0f, Player.startingHeight + 5f), 
			transform.position.z);
	}

	void Start () {
		current = this;
		// Reads Manager.player, so the Manager must have assigned it before this Start runs.
		player = Manager.player.transform;
		x = transform.position.x;
		z = transform.position.z;
	}

	public void Init (bool afterdeath = false) {
		StartCoroutine (UpdateCameraLocation (afterdeath));
	}

	void LateUpdate () {

		if (!Player.GameReady) return;

		Vector3 playerPos = player.position;
		// The lower bound keeps the camera at or above y = 0 near the ground.
		playerPos.y = Mathf.Clamp (playerPos.y - offset, 0, playerPos.y + 5f);
		playerPos.z = z;
		playerPos.x = x;
		transform.position = playerPos;

	}

	private IEnumerator UpdateCameraLocation (bool death = false) {

		if (death) {
			while (Player.health <= 0) {
				yield return null;
			}
		}

		Vector3 targetPos = new Vector3 (transform.position.x, 
			Mathf.Clamp (Player.startingHeight - offset, 0f, Player.startingHeight + 5f), 
			transform.position.z);

		float duration = 0.2f;
        float distance = Mathf.Abs (transform.position.y - targetPos.y);

		// Speed is set so the glide takes 0.2 s. Example: a distance of 6 gives 30 units per
		// second.
		float speed =  distance / duration;

        yield return new WaitForSeconds (0.5f); //进入房间，等待camera的方向调整

		// Example: a distance of 15 takes the fade-and-jump path instead of gliding.
		if (distance > 10f) {
			if (OnFarTraject != null) OnFarTraject ();
			yield return new WaitForSeconds (FadingGroup.fadingOutDuration);
			transform.position = targetPos;
			if (OnCamInPlace != null) OnCamInPlace ();
			yield break;
		}

        // MoveTowards lands exactly on the target, so the exact comparison ends the loop.
        while (Mathf.Abs(transform.position.y - targetPos.y) > 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}

		if (OnCamInPlace != null) OnCamInPlace ();

	}
}
