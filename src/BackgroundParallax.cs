/*
 * Moves a background transform sideways against a followed target's motion, scaled by
 * parallaxScale and eased by smoothing. Awake stores the instance in a static field so
 * CameraFollow can retarget or disable it. Start and ChangeTarget both reset the remembered
 * position, so the next frame starts from a zero difference.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour {
	public static BackgroundParallax bgParallax;
	public Transform backgrounds;		
	public float parallaxScale;			
	public float smoothing;				
	public Transform _targetOnStart;
	public Transform _newTarget;

	private Vector3 previousCamPos;

	Vector3 pos;

	void Awake(){
		bgParallax = this;
	}

	void Start (){
		if (_targetOnStart == null) {
			_targetOnStart = GameObject.FindGameObjectWithTag ("Ball").transform;
		}
		previousCamPos = _targetOnStart.position;
	}

	void Update (){

		// If the target moves from x=3 to x=5 with parallaxScale 0.5, parallax is -1, so the
		// background aims one unit left.
		float parallax = (previousCamPos.x - _targetOnStart.position.x) * parallaxScale;
		float backgroundTargetPosX = backgrounds.position.x + parallax;
		Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds.position.y, backgrounds.position.z);

		// The lerp factor is smoothing times deltaTime, so only part of the shift lands each
		// frame. For example, 2 * 0.016 = 0.032 of the gap per frame.
		backgrounds.position = Vector3.Lerp(backgrounds.position, backgroundTargetPos, smoothing * Time.deltaTime);

		previousCamPos = _targetOnStart.position;
	}

	public void ChangeTarget(Transform newTransform){
		_targetOnStart = newTransform;
		// Taking the previous position from the new target keeps the gap between the old and new
		// targets from showing up as one large parallax jump.
		previousCamPos = newTransform.position;
	}
}
