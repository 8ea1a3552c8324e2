/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class TouchTimer : MonoBehaviour
{
    private float endScreenTime;
    private float endScreenLimit = 1.5f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // As in GameOverTimer, the first frame seeds the clock with its delta and raises the limit
        // by it. The GUIText is hidden 1.5 seconds after that and stays hidden.
        if (endScreenTime > 0)
        {
            endScreenTime += (1.0f * Time.deltaTime);
            if (endScreenTime >= endScreenLimit)
            {
                this.guiText.enabled = false;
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
