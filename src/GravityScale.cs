/*
 * Sets the gravity scale of every child rigidbody and lowers the drag on head and body to match.
 * The scale can only rise, so harder hits make the whole set fall more freely.
 */
using UnityEngine;

public class GravityScale : MonoBehaviour {

    Rigidbody2D[] rbs;

    public Rigidbody2D head;
    public Rigidbody2D body;

    float lastScale;

    public bool reactOnStart;

	void Awake () {
        rbs = gameObject.GetComponentsInChildren<Rigidbody2D>();
        if (reactOnStart)
            SetGravity(1f);
    }

    public void SetGravity(float scale)
    {
        print(scale);

        // lastScale starts at 0, and any value not above the last one is ignored.
        if (scale <= lastScale)
            return;

        lastScale = scale;

        foreach(Rigidbody2D rb in rbs)
            rb.gravityScale = scale;

        // Drag falls as scale rises: scale 0.25 gives drag 76, and scale 1 gives drag 1.
        float newDrag = ((1f - scale) * 100);
        head.drag = 1f + newDrag;
        body.drag = 1f + newDrag;
      
    }

}
