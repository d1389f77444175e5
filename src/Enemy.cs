/*
 * Moves a bird sprite back and forth forever between two x positions that are chosen once, at
 * startup, from its crossing type and direction. Start derives pointA and pointB from Helper's
 * screen limit. It then either spawns a mirrored copy on the opposite half or asks the Manager to
 * place a power-up or diamond beside the path. Finally it rolls a speed from the range for its
 * bird size. Spawners must set dir, cross, birdIndex and the item flags before Start runs, because
 * they are read only there. The static speedFactor scales the movement of every Enemy on each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {

	public enum BirdType { Medium, Big, Small }
	public BirdType type = BirdType.Medium;
	/// <summary>
	/// Full spans edge to edge; Side runs from near the centre to one edge; Mid spans the middle
	/// half; Edge runs from one edge halfway in; Random starts at the spawn point.
	/// </summary>
	public enum CrossingType { Random, Full, Side, Mid, Edge}
	[HideInInspector]
	public CrossingType cross = CrossingType.Random;
	[HideInInspector]
	public int dir;

	[HideInInspector]
	public float speed;
	Vector3 pointA, pointB;

	public static float speedFactor = 1f;

    [HideInInspector]
    public bool isMirror = false;
	[HideInInspector]
	public int birdIndex;
	[HideInInspector]
	public bool diamondTime = false;
	[HideInInspector]
	public bool powerUpTime = false;

	IEnumerator Start () {

		switch (cross) {
		case CrossingType.Full:
			// With a screen limit x of 5 and dir 1, the bird runs from -5 to 5.
			pointA = new Vector3 (Helper._screenLimit.x * -dir, transform.position.y, transform.position.z);
			pointB = new Vector3 (Helper._screenLimit.x * dir, transform.position.y, transform.position.z);
			break;
		case CrossingType.Side:
			// With a limit of 5 and dir 1, the bird runs from 0.5 to 5.
			pointA = new Vector3 (dir * 0.5f, transform.position.y, transform.position.z);
			pointB = new Vector3 (Helper._screenLimit.x * dir, transform.position.y, transform.position.z);
			HandleItemPlacement ();
			break;
		case CrossingType.Mid:
			// With a limit of 5, the bird runs between -2.5 and 2.5.
			pointA = new Vector3 (Helper._screenLimit.x * -dir * 0.5f, transform.position.y, transform.position.z);
			pointB = new Vector3 (Helper._screenLimit.x * dir * 0.5f, transform.position.y, transform.position.z);
			HandleItemPlacement ();
			break;
		case CrossingType.Edge:
			pointA = new Vector3 (Helper._screenLimit.x * -dir, transform.position.y, transform.position.z);
			// With a limit of 5 and dir 1, pointA.x is -5 and pointB.x is -5 + 2.5 = -2.5.
			float dist = Helper._screenLimit.x * 0.5f;
			float X = pointA.x + dist*dir;
			pointB = new Vector3 (X, transform.position.y, transform.position.z);
			HandleItemPlacement ();
			break;
		default: // CrossingType.Random
			pointA = transform.position;
			// Mirrors travel 0.5 to 1 screen limit and others 0.5 to 1.4. Example: a spawn at x =
			// -3 with dir 1 and a distance of 6 ends at 3, which is inside the limit, so the clamp
			// leaves it unchanged.
			float distance = isMirror ? Random.Range(Helper._screenLimit.x * 0.5f, Helper._screenLimit.x) 
                : Random.Range(Helper._screenLimit.x * 0.5f, Helper._screenLimit.x * 1.4f);
			float pointBX = pointA.x + distance * dir;
			pointBX = Mathf.Clamp (pointBX, -Helper._screenLimit.x, Helper._screenLimit.x);
			pointB = new Vector3 (pointBX, transform.position.y, transform.position.z);
			// When the path stays on one half, a mirror is spawned 70% of the time. In that case
			// this enemy places no item.
			if (MirrorSpaceAvailable () && Random.value < 0.7f) {
				PlaceAmirroredEnemy ();
			} else {
				HandleItemPlacement ();
			}
			break;
		}

		SetSpeed ();

		// Each leg is a nested coroutine, so the return leg starts only after the outgoing leg
		// reaches its end.
		while (true) {
			yield return StartCoroutine (MoveObject (transform, pointA, pointB, speed));
			yield return StartCoroutine (MoveObject (transform, pointB, pointA, speed));
		}

	}

	IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float travelSpeed) {
		// Negating before each leg makes flipX alternate with the direction of travel.
		dir *= -1;
		GetComponent<SpriteRenderer> ().flipX = (dir == -1);
		// Vector3.MoveTowards returns the target exactly once it is within one step, so this exact
		// comparison ends the loop as long as the step is positive.
		while (Mathf.Abs (transform.position.x - endPos.x) > 0.0f) {
			transform.position = Vector3.MoveTowards (transform.position, endPos, speed * Enemy.speedFactor * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
	}

	void PlaceAmirroredEnemy () {
		// The copy is built from the same prefab in Manager's enemies list and placed at the
		// negated start x. Its own Start then computes its path.
		GameObject go = Instantiate (Manager.current.enemies [birdIndex], new Vector3 (-pointA.x, transform.position.y, transform.position.z), Quaternion.identity);
		go.GetComponent<Enemy>().isMirror = true;
		go.GetComponent<Enemy>().dir = -dir;
	}

	bool MirrorSpaceAvailable () {		
        if (isMirror) return false;
		// Both endpoints must lie beyond 0.7 on the same side, so the mirrored path at the negated
		// x falls on the other half.
		return ((pointA.x < -0.7f && pointB.x < -0.7f) || (pointA.x > 0.7f && pointB.x > 0.7f));
	}

	Vector3 GetItemPos (){
		float posX = 0;
		// The path is widened by 2 units on each side, and the item goes on whichever side has
		// more room. Example: with a limit of 5 and a path from -1 to 3, the widened span is
		// -3..5. The left room is 2 and the right room is 0, so x is drawn from -5..-3.
		float minX = pointA.x>pointB.x? pointB.x : pointA.x;
		float maxX = pointA.x>pointB.x? pointA.x : pointB.x;
		minX -= 2;
		maxX += 2;
		float fromMinXrightToBorder = Mathf.Abs (-Helper._screenLimit.x) - Mathf.Abs (minX);
		float fromMaxXrightToBorder = Mathf.Abs (Helper._screenLimit.x) - Mathf.Abs (maxX);
		if (fromMinXrightToBorder > fromMaxXrightToBorder) {
			posX = Random.Range (-Helper._screenLimit.x, minX);
		} else {
			posX = Random.Range (maxX, Helper._screenLimit.x);
		}
		// After widening, minX or maxX can lie past the edge, so the pick is clamped back on
		// screen.
		return new Vector3 (Mathf.Clamp (posX, -Helper._screenLimit.x, Helper._screenLimit.x), transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Ranges come from Manager statics. Medium, and any other value, uses the medium range.
	/// </summary>
	void SetSpeed () {
		switch (type) {
		case BirdType.Big:
			speed = Random.Range (Manager.BigMin, Manager.BigMax);
			break;
		case BirdType.Small:
			speed = Random.Range (Manager.SmallMin, Manager.SmallMax);
			break;
		default:
			speed = Random.Range (Manager.MedMin, Manager.MedMax);
			break;
		}	
	}

	void HandleItemPlacement () {
		// A power-up takes precedence over a diamond. If neither flag is set, nothing is placed.
		if (powerUpTime) {
			Manager.current.PlacePowerUp (GetItemPos());
		} else if (diamondTime) {
			Manager.current.PlaceDiamond (GetItemPos ());
		}
	}
}
