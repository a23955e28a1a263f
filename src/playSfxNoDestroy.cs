/*
 * At start, plays SoundID once unless an object tagged AudioOff is present.
 */
using UnityEngine;

public class playSfxNoDestroy : MonoBehaviour
{
    public string SoundID;
    public string BgMusicID;
    public Transform CamTranform;

    void Awake()
    {
        
    }
    void OnEnable()
    {
       
    }
    // Use this for initialization
    void Start()
    {
       
        if (!string.IsNullOrEmpty(SoundID))
        {
            // The tag search returns only active objects, so an inactive AudioOff object does not
            // mute the sound.
            GameObject AudioOff = GameObject.FindGameObjectWithTag("AudioOff");
            if (AudioOff == null)
            {
                AudioController.Play(SoundID);
            }
           
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
