/*
 * Moves the camera to a target each frame. It keeps the camera's own height unless followY is set,
 * and clamps x between two border transforms and y to a height range. ChangeTargetChink switches
 * the target, glides the camera from the old target's position for about one second, and retargets
 * the shared BackgroundParallax. Crossing a border disables that parallax, and the static
 * canFollow flag stops all following.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public string _firstTargetTag = "Ball";

	const float zPos = -10f;	

	public Transform _targetOnStart;   
	public float maxCamHeight = 2f;	
	public Transform farLeft;			
	public Transform farRight;			

	Transform currentTarget;
	Vector3 prevTargetPosition;
	public float minCamHeight;			

	bool outOfBorders = false;
	public bool followY = false;
	public static bool canFollow = true;
	bool lerpX = false;
	float lerpVal;

	public bool LerpX {
		get { return lerpX; }
		set { lerpX = value; }
	}

	void Start (){
		if (_targetOnStart == null) {
			_targetOnStart = GameObject.FindGameObjectWithTag (_firstTargetTag).transform;
		}
		currentTarget = _targetOnStart;
	}

	/// <summary>
	/// The old target's position must be read before currentTarget is replaced, because the glide
	/// starts from it.
	/// </summary>
	public void ChangeTargetChink(Transform chinkPartTransform){
		prevTargetPosition = currentTarget.position;
		currentTarget = chinkPartTransform;
		lerpX = true;
		lerpVal = 0;
		BackgroundParallax.bgParallax.ChangeTarget (chinkPartTransform);
	}


	void Update (){

		if (canFollow) {

			Vector3 pos = transform.position;

			if (lerpX) {
				// lerpVal grows by deltaTime, so the glide lasts just over one second. At 60 fps
				// that is about 61 frames before plain following resumes.
				if (lerpVal > 1f) {
					lerpX = false;
				}  else {
					pos = Vector3.Lerp (prevTargetPosition, currentTarget.position, lerpVal);
					lerpVal += Time.deltaTime;
				}
			} else {
				pos = currentTarget.position;
			}
			
			if (!followY) {
				pos.y = transform.position.y;
			}
			// Fixes the camera depth whatever the target's z is.
			pos.z = zPos;

			// This is checked before clamping, since the clamped x could never be outside.
			// outOfBorders is never cleared here, so the parallax stays off.
			if (pos.x > farRight.transform.position.x || pos.x < farLeft.transform.position.x) {
				if (!outOfBorders) {
					outOfBorders = true;
					BackgroundParallax.bgParallax.enabled = false;
				}
			} 

			pos.x = Mathf.Clamp (pos.x, farLeft.position.x, farRight.position.x);
			pos.y = Mathf.Clamp (pos.y, minCamHeight, maxCamHeight);
			transform.position = pos;
		}
	}
}
