/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
    public Vector3 tilt = Vector3.zero;
    public float speed;
    private float circ;
    private Vector3 previousPosition;

    public virtual void Start()
    {
        // Circumference from the collider's world-space x half-size, used to turn distance
        // travelled into turns.
        circ = (2 * Mathf.PI) * collider.bounds.extents.x;
        previousPosition = transform.position;
    }

    public virtual void Update()
    {
        // Phone y acceleration, negated, drives world x and phone x drives world z; y stays zero.
        tilt.x = -Input.acceleration.y;
        tilt.z = Input.acceleration.x;
        rigidbody.AddForce(tilt * speed * Time.deltaTime);
    }

    public virtual void LateUpdate()
    {
        var deltaMove = transform.position - previousPosition;
        // (z, 0, -x) is perpendicular to the motion. For example, radius 0.5 gives circ of about
        // 3.14, so moving 3.14 along x spins -360 degrees about z.
        deltaMove = new Vector3(deltaMove.z, 0, -deltaMove.x);
        transform.Rotate((deltaMove / circ) * 360, Space.World);
        previousPosition = transform.position;
    }

    public virtual void Main()
    {
    }
}
