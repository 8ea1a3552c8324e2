/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class Score : MonoBehaviour
{
    public int scoreval;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Rewrites the attached GUIText each frame, so any change to scoreval shows on the next
        // frame.
        this.gameObject.guiText.text = "Score " + scoreval;
    }

    public virtual void Main()
    {
    }
}
