using UnityEngine;

/// <summary>
/// Plays sounds each time this object is enabled. Background music needs CamTranform to be set.
/// </summary>
public class playSfx : MonoBehaviour {

    public string SoundID;
    public string BgMusicID;
    public Transform CamTranform;

    void OnEnable()
    {
        // An ID left blank in the inspector is an empty string, and plays nothing.
        if(!string.IsNullOrEmpty(SoundID))
        {
            AudioController.Play(SoundID);
        }
        if (!string.IsNullOrEmpty(BgMusicID))
        { 
            if (CamTranform != null)
            {
                AudioController.Play(BgMusicID, CamTranform);
            }
        }
    }
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
