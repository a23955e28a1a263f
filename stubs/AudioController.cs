// Stand-in for the audio toolkit's AudioController, a sound device: it prints what it is asked to play.
using UnityEngine;

public static class AudioController
{
    public static void Play(string audioID) => Debug.Log("Sound: " + audioID);
    public static void Play(string audioID, Transform parentObj) => Debug.Log("Sound: " + audioID + " on " + parentObj.name);
}
