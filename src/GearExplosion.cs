/*
 * Extends Explosion so the blast also fires the Explosion animator trigger and plays the shared
 * explosion clip. The object deactivates 0.8 s later instead of at once.
 */
using UnityEngine;

public class GearExplosion : Explosion {

	public AudioSource _source;

	public override void Explode ()	{
		rb.CastAddExplosionForce (_explosionForce, _torque, transform.position, _explosionRadius, _forceMode);
		anim.enabled = true;
		anim.SetTrigger ("Explosion");
		_source.PlayOneShot (Settings.MySettings._explosion);
		Invoke ("Deactivate", .8f);
	}

	/// <summary>
	/// Turns the animator off again so it is idle until the next Explode turns it on.
	/// </summary>
	void Deactivate(){
		anim.enabled = false;
		gameObject.SetActive (false);
	}
}
