/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class main : MonoBehaviour
{
    private Ray rayMouse;
    private RaycastHit hit;
    private Vector3 positionToLook;
    private Vector3 directionToLook;
    /// <summary>
    /// Seconds since Start, summed from deltaTime. lastShoot holds its value at the most recent
    /// shot.
    /// </summary>
    private float lastShootCount;
    private float lastShoot;
    private int score;
    /// <summary>
    /// Index into the blue, white, red cycle for the next bullet; it wraps to 0 after 2.
    /// </summary>
    private int color;
    private Color blueColor;
    private Color whiteColor;
    private Color redColor;
    public GameObject bullet;
    public GameObject explodeParticle;
    private Transform positionBullet;
    public int shotSpeed = 2;
    public float reloadSpeed = 0.3f;

    public virtual void Start()
    {
        // The child named PositionBullet is the muzzle. Firing uses it for both the spawn point
        // and the push direction.
        positionBullet = transform.Find("PositionBullet");
        blueColor = new Color(0, 0, 1);
        whiteColor = new Color(1, 1, 1);
        redColor = new Color(1, 0, 0);
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor) shotSpeed = 5;
    }

    public virtual void Update()
    {
        // Casts from the main camera through the pointer. Only hits on an object named Plane move
        // the aim point, so pointing elsewhere keeps the previous aim.
        rayMouse = GameObject.Find("Main Camera").camera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(rayMouse, out hit))
        {
            if (hit.transform.name == "Plane")
            {
                positionToLook = hit.point;
                // Flattened to this object's height so the turn stays horizontal.
                positionToLook.y = transform.position.y;
            }
        }
        directionToLook = (positionToLook - transform.position);
        // Until the first plane hit, positionToLook is the zero vector, so the object faces the
        // world origin.
        transform.rotation = Quaternion.LookRotation(directionToLook);
        lastShootCount += 1.0f * Time.deltaTime;

        // No shots while an object named GameOverTimer exists, nor within reloadSpeed seconds of
        // the last shot.
        if (Input.GetMouseButtonDown(0) && GameObject.Find("GameOverTimer") == null && lastShootCount - lastShoot >= reloadSpeed)
        {
            lastShoot = lastShootCount;
            GameObject newBullet = (GameObject) Instantiate(bullet, positionBullet.position, transform.rotation);
            GameObject explodeP = (GameObject) Instantiate(explodeParticle, positionBullet.position, positionBullet.rotation);
            // Example cycle: shots one to four get blue, white, red, then blue again as color
            // steps 0, 1, 2, 0.
            if (color == 0)
            {
                newBullet.renderer.material.color = blueColor;
            }
            else if (color == 1)
            {
                newBullet.renderer.material.color = whiteColor;
            }
            else if (color == 2)
            {
                newBullet.renderer.material.color = redColor;
            }
            color += 1;
            if (color > 2)
            {
                color = 0;
            }

            newBullet.rigidbody.AddForce((positionBullet.forward * shotSpeed) * Time.deltaTime);
            // The tag marks the spawned object as a bullet. Both it and the flash are destroyed
            // half a second after spawning.
            newBullet.tag = "Bullet";
            Destroy(explodeP, 0.5f);
            Destroy(newBullet, 0.5f);
        }
    }

    public virtual void Main()
    {
    }
}
