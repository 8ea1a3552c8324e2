/*@Javascript*/
using System;
using UnityEngine;

[Serializable]
public class PlayMenuMusic : MonoBehaviour
{
    public AudioClip MyAudio;

    public virtual void Start()
    {
        // Plays MyAudio once at this object's position through a temporary audio source that Unity
        // removes when the clip ends.
        AudioSource.PlayClipAtPoint(MyAudio, transform.position);
    }

    public virtual void Main()
    {
    }
}
