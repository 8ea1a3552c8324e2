/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class Retry : MonoBehaviour
{
    /// <summary>
    /// Releasing a click over this object's collider reloads the Game scene.
    /// </summary>
    public virtual void OnMouseUp()
    {
        Application.LoadLevel("Game");
    }

    public virtual void Main()
    {
    }
}
