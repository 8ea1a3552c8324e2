/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class Back : MonoBehaviour
{
    /// <summary>
    /// Releasing a click over this object's collider loads the GameMenu scene.
    /// </summary>
    public virtual void OnMouseUp()
    {
        Application.LoadLevel("GameMenu");
    }

    public virtual void Main()
    {
    }
}
