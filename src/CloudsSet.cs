/*
 * Scatters the cloud objects at random positions between the left and right markers and between
 * lowerPoint and upperPoint. Each frame it scrolls them sideways at a speed scaled by height. The
 * static speed comes from BallMover's wind, or from _standAloneSpeed in stand-alone mode. Only in
 * stand-alone mode do clouds that pass the right marker reappear at the left at a new random
 * height.
 */
using UnityEngine;

public class CloudsSet : MonoBehaviour {

	public GameObject[] objects;
	public Transform left;
	public Transform right;
    public float upperPoint;
    public float lowerPoint;
    public float maxY = 4.5f;
	private float currentSpeed;

	public static float speed = 0;
	public bool _standAloneMode;
	public float _standAloneSpeed;

	// Use this for initialization
	void Start () {

		if(_standAloneMode)
		speed = _standAloneSpeed;

		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].transform.position = new Vector3(Random.Range(left.position.x, right.position.x), Random.Range(lowerPoint, upperPoint), objects[i].transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (GameController.environment || _standAloneMode)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				// Higher clouds move faster. With speed 0.3 and maxY 4.5, a cloud at y 3 moves 0.2
				// units per second, one at y 0 stays put, and one below 0 moves the opposite way.
				currentSpeed = speed * (objects[i].transform.position.y / maxY);

				objects[i].transform.position = new Vector3(objects[i].transform.position.x + currentSpeed * Time.deltaTime, objects[i].transform.position.y, objects[i].transform.position.z);

			}
		}

		if(_standAloneMode)
		{

            for (int i = 0; i < objects.Length; i++)
            {
                // Only the right marker is checked, so only clouds moving right are wrapped.
                if (objects[i].transform.position.x > right.position.x)
                {
                    objects[i].transform.position = new Vector3(left.position.x, Random.Range(lowerPoint, upperPoint), objects[i].transform.position.z);
                }
            }
        }
	}
}
