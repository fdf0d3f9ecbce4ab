/*
 * On each enable, schedules Explode after a delay that is zero, a fixed time or a random time
 * within _minMaxExpTime. Explode pushes nearby rigidbodies through CastAddExplosionForce and
 * deactivates the object. Subclasses override Explode and reuse the components cached here.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	protected Rigidbody2D rb;
	protected Animator anim;
	protected SpriteRenderer sr;
	public ForceMode2D _forceMode;
	public bool _useCountDown;
	public bool _randomizeTime;
	public Vector2 _minMaxExpTime;
	public float _explosionForce = 1f;
	public float _explosionRadius = 1f;
	public float _torque = 1f;

	public float _consantExplosionTime = 1f;

	void OnEnable(){
		rb = gameObject.GetComponent<Rigidbody2D> ();
		float time = _randomizeTime ? Random.Range (_minMaxExpTime.x, _minMaxExpTime.y) : _consantExplosionTime;
		// With _useCountDown off the delay is zero, whatever _randomizeTime says.
		float countDown = _useCountDown ? time : 0;
		anim = GetComponent<Animator> ();
		sr = GetComponent<SpriteRenderer> ();	
		if (sr != null)
			sr.enabled = true;
		// Invoke finds the method by its name string, so renaming Explode would stop it being
		// called.
		Invoke ("Explode",countDown);

	}

	public virtual void Explode(){
		rb.CastAddExplosionForce (_explosionForce, _torque, transform.position, _explosionRadius, _forceMode);
		gameObject.SetActive (false);
	}

}
