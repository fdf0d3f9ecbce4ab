/*
 * Pickup that reacts to the ball or any body part. It turns off its collider so it triggers only
 * once, rises and fades, and deactivates after destroyTime seconds. A normal collectible passes
 * this object to the golf controller. A badge or super badge invokes BadgeController's static
 * delegate only when something is subscribed to it.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    public float speed = 1f;
    public float destroyTime = 1f;
    public SpriteRenderer[] _renderers;
    public float decreaseAlfa = 1f;
    public CollectibleType _myType;

    /// <summary>
    /// Starts from the first renderer's alpha, and all renderers then share this single value.
    /// </summary>
    private float currentAlfa;
    private bool movingUp;

	// Use this for initialization
	void Start () {
        currentAlfa = _renderers[0].color.a;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ball") || other.gameObject.CompareTag("head") || other.gameObject.CompareTag("body") || other.gameObject.CompareTag("legs"))
        {
            GetComponent<CircleCollider2D>().enabled = false;
            movingUp = true;

            if (_myType == CollectibleType.normalCollectible)
            {
                GameController.golfController.CollectCoin(gameObject);
            }
            else if (_myType == CollectibleType.badge || _myType == CollectibleType.superBadge)
            {
                if (BadgeController._badgeCollected != null)
                    BadgeController._badgeCollected(_myType);
            }

            // Invoked by name, so renaming Deactivate requires changing this string.
            Invoke("Deactivate", destroyTime);

        }

    }

    void Update () {
        
	    if(movingUp)
        {
            transform.Translate(Vector2.up * Time.deltaTime * speed);

            // decreaseAlfa is subtracted once per frame, not per second. The default of 1 takes an
            // alpha of 1 to 0 in a single frame.
            currentAlfa -= decreaseAlfa;

            for (int i = 0; i < _renderers.Length; i++)
            {
                _renderers[i].color = new Color(256, 256, 256, currentAlfa);
            }
        }
	}

    void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
