/*
 * Circles the camera around one child of _Limos, picked by the saved "Auto" index, always facing
 * it.
 */
using UnityEngine;
public class RotateCamera : MonoBehaviour
{
		public GameObject _Limos;
		private Transform Target;
		void Start () {
				// With no saved "Auto" key, GetInt returns 0, so the first child is used.
				Target = _Limos.transform.GetChild (PlayerPrefs.GetInt("Auto"));
		}
		void Update () {
				transform.LookAt (Target);
				// Stepping sideways right after LookAt makes the camera drift around the target,
				// one unit per second.
				transform.Translate (Vector3.left * Time.deltaTime);
		}
}
