/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class GameOverTimer : MonoBehaviour
{
    private float endScreenTime;
    private float endScreenLimit = 1.5f;

    public virtual void Start()
    {
        Debug.Log("GameOverTimer instantiated");
    }

    public virtual void Update()
    {
        // The first frame only seeds endScreenTime with that frame's delta and raises the limit by
        // the same amount, so GameOver loads 1.5 seconds later. For example, a delta of 0.02 gives
        // a limit of 1.52.
        if (endScreenTime > 0)
        {
            endScreenTime += (1.0f * Time.deltaTime);
            if (endScreenTime >= endScreenLimit)
            {
                Application.LoadLevel("GameOver");
            }
        }
        else
        {
            endScreenTime = (1.0f * Time.deltaTime);
            endScreenLimit += endScreenTime;
        }
    }

    public virtual void Main()
    {
    }
}
