/*
 * Drives the object forward at a constant speed each frame while turning it toward waypoint child
 * i. Entering a trigger tagged "P" advances i, and after the last child it wraps to 0, re-enables
 * the first child and, three seconds later, its siblings.
 */
using UnityEngine;

public class Traffic : MonoBehaviour {

	public float speed;
	public Transform waypoints;

	public int i = 0;
	private float rotation_speed = 1500f;

	public float wheel_rotation_speed;

	public Transform[] wheels;

	private bool flag;

	static int count = 0;
	void Start () {

	}
	
	void Update () {

		transform.Translate(Vector3.forward * Time.deltaTime * speed);

		float step = 2 * Time.deltaTime;
		Vector3 targetDir = waypoints.GetChild (i).position - transform.position;
		Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 100f);
		transform.rotation = Quaternion.LookRotation (newDir);

	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "P") {

			i++;

			// With four children, passing the fourth makes i equal 4, so i resets to 0 before
			// Update indexes past the end.
			if (waypoints.childCount == i) {
				i = 0;
				waypoints.GetChild (0).gameObject.SetActive (true);

				Invoke ("active", 3f);
			}
		}
	}

	void active(){
		foreach (Transform child in waypoints.GetComponentInChildren<Transform> ()) {
			child.gameObject.SetActive (true);
		}
	}
}
