/*
 * On the first collision with an "army" object, it stops that object's Traffic, plays the death
 * animation, and after two seconds records a crash and loads GameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

public class collision : MonoBehaviour
{

	GameObject Anim_dead;
	bool dead;

	void Start()
	{

		Anim_dead = GameObject.FindGameObjectWithTag ("Dead");

	}

	void Update()
	{

	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "army" && !dead) {
			// Set first so later collisions cannot restart the sequence.
			dead = true;

			col.transform.GetComponent<Traffic> ().enabled = false;

			Anim_dead.GetComponent<Animation> ().CrossFade ("death backward"); 

			Restart ();
		}

	}


	public void Restart(){
		StartCoroutine("GameOverScene");
	}

	IEnumerator GameOverScene(){
		yield return new WaitForSeconds(2f); 
		PlayerPrefs.SetString ("GameOver", "Crashed");
		PlayerPrefs.SetInt ("Earning", 0);

		yield return SceneManager.LoadSceneAsync ("GameOver");
	}

}
