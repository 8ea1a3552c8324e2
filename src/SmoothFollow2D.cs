/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3f;
    private Transform thisTransform;
    private Vector2 velocity;

    public virtual void Start()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        // Each axis eases toward the target with its own velocity component kept between frames,
        // settling in roughly smoothTime seconds. Z is never changed.
        var newX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        // position is a struct copy, so it is edited and then assigned back to move the object.
        Vector3 position = thisTransform.position;
        position.x = newX;
        thisTransform.position = position;
        var newY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        position = thisTransform.position;
        position.y = newY;
        thisTransform.position = position;
    }

    public virtual void Main()
    {
    }
}
