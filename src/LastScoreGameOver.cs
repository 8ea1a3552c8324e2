using UnityEngine;

[System.Serializable]
public class LastScoreGameOver : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		int totalScore = PlayerPrefs.GetInt("LastScore");
		this.gameObject.guiText.text = "Score " + totalScore;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
}
[System.Serializable]
public class Leaderboard : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/// <summary>
	/// OnMouseUp fires only when this object has a collider.
	/// </summary>
	public virtual void OnMouseUp (){
		Social.ShowLeaderboardUI();
	}
}
[System.Serializable]
public class Load : MonoBehaviour {

	public virtual void OnMouseUp (){
		Application.LoadLevel ("Game");
	}
}
[System.Serializable]
public class LoadBestScore : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		// PlayerPrefs.GetInt returns 0 when the key has never been saved, so a fresh install shows
		// 0.
		int bestScore = PlayerPrefs.GetInt("BestScore");
		this.gameObject.guiText.text = "Best score " + bestScore;
		// The best score goes to the leaderboard only when a local user is signed in, and no
		// result callback is given.
		if (Social.localUser.authenticated)
			Social.ReportScore (bestScore,"YOUR_LEADERBOARD_ID", null);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
[System.Serializable]
public class LoadLastScore : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		int lastScore = PlayerPrefs.GetInt("LastScore");
		this.gameObject.guiText.text = "Last score " + lastScore;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
[System.Serializable]
public class RandomUfo : MonoBehaviour {
	public GameObject ufo;
	public GameObject start;
	public GameObject target;
	public int ufoSpeed=5;
	public float appearSpeed=1.0f;
	public float offsetPosition=1.0f;
	private float lastAppearCount = 0f;
	private float lastAppear;
	private Vector3 positionToLook, directionToLook,positionToLook2,directionToLook2,positionToLook3,directionToLook3;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		lastAppearCount += Time.deltaTime;
		// Spawns one pair every appearSpeed seconds of accumulated frame time. An appearSpeed of
		// zero or less spawns a pair every frame.
		if (lastAppearCount - lastAppear >= appearSpeed) {
			lastAppear = lastAppearCount;
			Transform trans = new GameObject().transform;
			Transform trans2;
			Transform trans3;
			Transform trans4;
			Vector3 pos = trans.position;
			pos.x = start.transform.position.x;
			trans.position = pos;
			pos = trans.position;
			pos.y = start.transform.position.y;
			trans.position = pos;
			pos = trans.position;
			pos.z = start.transform.position.z;
			trans.position = pos;
			trans2 = new GameObject().transform;
			pos = trans2.position;
			pos.x = target.transform.position.x;
			trans2.position = pos;
			pos = trans2.position;
			pos.y = target.transform.position.y;
			trans2.position = pos;
			pos = trans2.position;
			pos.z = target.transform.position.z;
			trans2.position = pos;
			
			trans3 = new GameObject().transform;
			pos = trans3.position;
			pos.x = start.transform.position.x;
			trans3.position = pos;
			pos = trans3.position;
			pos.y = start.transform.position.y;
			trans3.position = pos;
			pos = trans3.position;
			pos.z = start.transform.position.z;
			trans3.position = pos;
			trans4 = new GameObject().transform;
			pos = trans4.position;
			pos.x = target.transform.position.x;
			trans4.position = pos;
			pos = trans4.position;
			pos.y = target.transform.position.y;
			trans4.position = pos;
			pos = trans4.position;
			pos.z = target.transform.position.z;
			trans4.position = pos;
			
			pos = trans3.position;
			// Shifting only the second start and target by -1.5 on x keeps the second UFO on a
			// path parallel to the first, 1.5 units to the side.
			pos.x = trans3.position.x -1.5f;
			trans3.position = pos;
			pos = trans4.position;
			pos.x = trans4.position.x -1.5f;
			trans4.position = pos;
			directionToLook = trans2.position - trans.position;
			trans.rotation = Quaternion.LookRotation (directionToLook);
  				// Each path is aimed by rotating its temporary start object to look at its target,
  				// so the UFO spawns already facing along the path.
  				GameObject ufo2 = (GameObject)Instantiate(ufo, trans.position, trans.rotation);
				ufo2.gameObject.collider.enabled = false;
				// This single push scales with this frame's deltaTime: ufoSpeed 5 at 0.02 s gives
				// a force of 0.1.
				ufo2.rigidbody.AddForce(trans.forward*ufoSpeed*Time.deltaTime);
				// Each spawned UFO is removed 4 seconds after it appears.
				Destroy(ufo2, 4);
				 directionToLook2 = trans4.position - trans3.position;
				trans3.rotation = Quaternion.LookRotation (directionToLook2);
				GameObject ufo3 = (GameObject)Instantiate(ufo, trans3.position, trans3.rotation);
				ufo3.gameObject.collider.enabled = false;
				ufo3.rigidbody.AddForce(trans3.forward*ufoSpeed*Time.deltaTime);
				Destroy(ufo3, 4);
				// The four helper objects exist only to hold positions and rotations for this
				// spawn.
				Destroy(trans.gameObject);
				Destroy(trans2.gameObject);
				Destroy(trans3.gameObject);
				Destroy(trans4.gameObject);
			}
			
	}
}
[System.Serializable]
public class Rate : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnMouseUp(){
		string url = "market://details?id=com.example.eiffeltowerdefense";
		Application.OpenURL(url);
	}
}
[System.Serializable]
public class Share : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	 public virtual void OnMouseUp() {
		var app_id = "YOUR_FACEBOOK_APP_ID";
		var base_url = "http://www.facebook.com/dialog/feed"; 
		int bestScore = PlayerPrefs.GetInt("BestScore");
		// Each query value is escaped on its own so spaces and symbols in the caption and URLs do
		// not break the query string.
		Application.OpenURL (base_url + "?app_id=" + app_id +
			"&picture=" + WWW.EscapeURL("http://www.game-site.example/rsc/eiffel_icn114.png") +
			"&name=" + WWW.EscapeURL("Eiffel Tower Defense") +
			"&caption=" + WWW.EscapeURL("I killed " + bestScore + " of them! Join us to save the Earth.") +
			"&redirect_uri=" + WWW.EscapeURL("http://www.game-site.example/"));
	}
}
[System.Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;   
    public bool faceForward;
    // Transform cache to save on GetComponent calls.
    private Transform thisTransform;

    // Cache transform
    public virtual void Start() {
        thisTransform = transform;
    }

    // Move and rotate to match the target
    public virtual void Update() {
        // thisTransform is set in Start, and targetTransform must be assigned before the first
        // Update runs.
        thisTransform.position = targetTransform.position;
        if (faceForward)
            thisTransform.forward = targetTransform.forward;
    }
}
[System.Serializable]
public class Boundary {
    /// <summary>
    /// With both corners at zero, the area is a single point until set in the inspector.
    /// </summary>
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}
[System.Serializable]
public class ObliqueNear : MonoBehaviour
{	
	public Transform plane;
	
	//This should really be in a matrix extension class, but since it's our only use, we'll keep here
	// For instance, something like matrix.MultiplyPlaneCoordinates(Vector4 plane) ...
	public virtual Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
	{
		// This part is matrix.MultiplyMatrixByPlaneCoordinates(Vector4)
		// Assumes clipPlane is in camera space, but you can adapt it to world space as well
		Vector4 q = projection.inverse * new Vector4(
            Mathf.Sign(clipPlane.x),
            Mathf.Sign(clipPlane.y),
            1.0f,
            1.0f
        );
    
        // calculate the scaled plane vector
        Vector4 c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
        
        // replace the third row of the projection matrix
        projection[2] = c.x - projection[3];
        // Matrix4x4's single index is column-major (row + 4*column), so 2, 6, 10 and 14 are the
        // third row across all four columns, and 3, 7, 11 and 15 are the fourth row.
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        
        return projection;
	}

	// Transfering same concepts from Unity's PlanarReflections example
    public virtual void OnPreCull ()
    {
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
		// The plane is built in camera space because CalculateObliqueMatrix expects clipPlane in
		// that space.
		Vector3 cameraSpacePlanePos = worldToCameraMatrix.MultiplyPoint( plane.position );
		Vector3 normal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		normal.Normalize();
		// Building plane vector from normal and position
		Vector4 cameraSpacePlane = normal;
		// Setting w to minus the dot of the normal and a point on the plane makes plane.position
		// satisfy the plane equation, so the clip plane passes through it.
		cameraSpacePlane.w = - Vector3.Dot(normal, cameraSpacePlanePos);
		// calculate the oblique projection matrix and replace our camera's projection matrix
		camera.projectionMatrix = CalculateObliqueMatrix( projection, cameraSpacePlane );
    }
}
