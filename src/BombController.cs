/*
 * Times a bomb: Start picks a random delay of 0 to 2 seconds and finds the InputController on
 * "Main Camera". Explode, when run as a coroutine, waits that delay, then plays the hiss and ready
 * blast for 0.8 seconds and switches to the boom. After another 0.2 seconds it passes its position
 * to InputController.Boom, spawns the explosion and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombController : MonoBehaviour {

	float timer;
	InputController inputController;
	[SerializeField] GameObject explosion;
	[SerializeField] ParticleSystem readyBlast;
	[SerializeField] AudioClip boom;
	[SerializeField] AudioClip hiss;
	AudioSource source;

	// Use this for initialization
	void Start () {
		source = gameObject.GetComponent<AudioSource> ();
		inputController = GameObject.Find ("Main Camera").GetComponent<InputController> ();
		timer = Random.value;
		timer = timer * 2;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Explode () {		
		yield return new WaitForSeconds (timer);
		source.clip = hiss;
		source.Play ();
		readyBlast.Play ();
		yield return new WaitForSeconds(.8f);
		source.Stop ();
		source.clip = boom;
		source.Play ();
		yield return new WaitForSeconds (.2f);
		inputController.Boom (transform.position);
		var go = Instantiate (explosion, transform.position, transform.rotation) as GameObject;
		print (go.tag);
		Destroy (gameObject);
	}

}
