/*
 * Wraps the AudioSource on its own object, cached in Awake. playClip plays clip number n from the
 * shared globalManager.audioEffectClips as a one-shot at the given volume, 1 by default, layered
 * over whatever is already playing. play, pause and setMute act on the source itself.
 */
using UnityEngine;

// audio source of the level: plays the global audio effect clips, or the music

public class audioEffects : MonoBehaviour
{
    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }
    //-------------------------------------------------------------------------

    public void playClip(int number)
    {
        playClip(number, 1f);
    }
    //-------------------------------------------------------------------------

    public void playClip(int number, float volume)
    {
        source.PlayOneShot(globalManager.audioEffectClips[number], volume);
    }
    //-------------------------------------------------------------------------

    public void setMute(bool mute)
    {
        source.mute = mute;
    }
    //-------------------------------------------------------------------------

    public void play()
    {
        source.Play();
    }
    //-------------------------------------------------------------------------

    public void pause()
    {
        source.Pause();
    }
}
