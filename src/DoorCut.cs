/*
 * Reacts to the object tagged as the file touching this door: it spawns a fire effect at the
 * contact point, tells the tutorial, and while a hinge remains, counts one cut, removes the hinge
 * and frees the door two seconds later.
 */
using UnityEngine;
using System.Collections;

public class DoorCut : MonoBehaviour
{
	private GameObject Effect;
	private AudioSource FileCutSound;
	private bool is_sound_played;
	
	void Start ()
	{
		Effect = Resources.Load ("particleEffects/Fire_01", typeof(GameObject)) as GameObject;
		FileCutSound = GameObject.FindGameObjectWithTag ("FileCutSound").GetComponent<AudioSource> ();
	}
	
	void Update ()
	{
	}

	void OnCollisionEnter (Collision col)
	{
		if (col.collider.gameObject.tag == Constants.TANK3D_TAG_File) {
			GameObject SparkEffect = Instantiate (Effect) as GameObject;
			// Only the first contact point is used to place the effect.
			SparkEffect.transform.position = col.contacts [0].point;//for one 

			// Plays the sound and lowers the cut count once a door: only while its hinge holds.
			if (!is_sound_played && gameObject.GetComponent<HingeJoint> ()) {
				FileCutSound.Play ();
				is_sound_played = true;
				Constants.FileCutRemains--;
			}
			// Runs on every file hit, even after the hinge is gone.
			GameObject.FindGameObjectWithTag ("CameraTutorial").GetComponent<tutorialScripts> ().finish_file_tutorial ();
			if (gameObject.GetComponent<HingeJoint> ()) {
				Destroy (gameObject.GetComponent<HingeJoint> ());
				StartCoroutine (unFreezeAllConstrains (col.gameObject));	

			}			
		}
	}
	
	IEnumerator unFreezeAllConstrains (GameObject File)
	{
		// The door keeps its constraints for two seconds after the hinge is removed.
		yield return new WaitForSeconds (2.0f);
		gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		is_sound_played = false;
	}
}
