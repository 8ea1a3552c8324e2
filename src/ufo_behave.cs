/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class ufo_behave : MonoBehaviour
{
    public GameObject explodeParticle;
    public GameObject smallExplodeParticle;
    private GameObject score;
    private Score sc;
    public AudioClip bigSound;
    public AudioClip smallSound;
    public GameObject gameOverTimer;

    public virtual void Start()
    {
        // Looked up once. If no ScoreHolder exists, score and sc stay null and the player branch
        // skips all score handling.
        score = GameObject.Find("ScoreHolder");
        if (score != null) sc = (Score) score.GetComponent(typeof(Score));
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Collision " + collision.gameObject.tag);
        var hitPlayer = collision.gameObject.tag == "Player";
        if (hitPlayer)
        {
            Debug.Log("GameOver");
            AudioSource.PlayClipAtPoint(bigSound, transform.position);
            GameObject deadCubeExplode = (GameObject) Instantiate(explodeParticle, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
            // Hides the score text, stores BestScore only when beaten, reports it to Social only
            // if the local user is authenticated, and records LastScore every time.
            if (score)
            {
                ((GUIText) score.GetComponent(typeof(GUIText))).enabled = false;
                // GetInt returns 0 when BestScore was never saved, so any positive score beats it
                // the first time.
                var savedScore = PlayerPrefs.GetInt("BestScore");
                if (savedScore < sc.scoreval)
                {
                    PlayerPrefs.SetInt("BestScore", sc.scoreval);
                    if (Social.localUser.authenticated) Social.ReportScore(sc.scoreval, "YOUR_LEADERBOARD_ID", null);
                }
                PlayerPrefs.SetInt("LastScore", sc.scoreval);
            }
            // Only the gameOverTimer prefab is spawned here; neither the player nor this object is
            // destroyed.
            GameObject timer = (GameObject) Instantiate(gameOverTimer, transform.position, transform.rotation);
        }
        else if (collision.gameObject.tag != "Plane" && collision.gameObject.tag != "Ufo")
        {
            // Any hit other than the ground Plane or another Ufo counts as a kill: it bursts, adds
            // one point and destroys both objects.
            GameObject deadCube = (GameObject) Instantiate(smallExplodeParticle, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
            AudioSource.PlayClipAtPoint(smallSound, transform.position);
            sc.scoreval = sc.scoreval + 1;
            Destroy(collision.gameObject);
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so this call still runs, and the
            // separate particle object lives for one second.
            Destroy(deadCube, 1.0f);
        }
    }

    public virtual void Main()
    {
    }
}
