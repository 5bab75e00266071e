/*
 * Flies a helicopter around origin on a circle of radius 65 at height 25, moving 0.2 degrees per
 * LateUpdate from 190 to 320. It then tweens once to 5 units below the player's x, drops to local
 * y 20, waits 1.5 seconds and eases the camera to local y -15. When that tween completes, it
 * activates the player, starts level movement and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class MoveHeli : MonoBehaviour {
	public GameObject player, level, cam;
	float rad;
	float angle = 190;
	float rotationAngle;
	float angleStep;
	float mpX;
	float mpZ;
	public GameObject origin;
	bool onceDone;

	// Use this for initialization
	void Start () {
		angleStep = 0.2f;
		onceDone = false;
	}

	void HeliReached()
	{
		LeanTween.moveLocalY (this.gameObject, 20, .3f);
		StartCoroutine("Jump");
	}

	IEnumerator Jump()
	{
		yield return new WaitForSeconds (1.5f);
		LeanTween.moveLocalY(cam, -15, 3.5f).setOnComplete(onComplete).setEase(LeanTweenType.easeOutBack);
	}

	void onComplete()
	{
		player.gameObject.SetActive (true);
		level.gameObject.GetComponent<LevelSwitchHandler> ().startMovement ();
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void LateUpdate () {
		// The arc spans 130 degrees at 0.2 per frame, which takes 650 frames, so the flight time
		// depends on frame rate.
		if (angle < 320) {
			rad = angle * Mathf.Deg2Rad;
			mpX = origin.transform.position.x + 65 * Mathf.Cos(rad);
			mpZ = origin.transform.position.z + 65 * Mathf.Sin(rad);
			Vector3 newPos = new Vector3(mpX, 25, mpZ);
			this.gameObject.transform.position = newPos;
			angle += angleStep;
			rotationAngle = Mathf.Atan2(this.transform.position.z - origin.transform.position.z, this.transform.position.x - origin.transform.position.x) * Mathf.Rad2Deg;
			// Atan2 over (z, x) turns counterclockwise seen from above, while Unity's Y rotation
			// turns clockwise, so the sign is flipped.
			this.transform.localEulerAngles = new Vector3(0,-rotationAngle,0);

		}
		else if(!onceDone)
		{
			LeanTween.move(this.gameObject, new Vector3(player.gameObject.transform.position.x - 5, 20, player.gameObject.transform.position.z), 3).setOnComplete(HeliReached);
			// Without this flag, the move tween would be restarted on every later frame.
			onceDone = true;
		}
			
	}
}
