/*@Javascript*/
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Score : MonoBehaviour
{
    public int scoreval;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Redrawn every frame, so a change to scoreval shows on the next frame.
        this.gameObject.guiText.text = RuntimeServices.op_Addition("Score ", scoreval);
    }

    public virtual void Main()
    {
    }
}
