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
        // Null checks do not catch an empty inspector string, which is still passed to Play.
        if(SoundID !=null)
        {
            AudioController.Play(SoundID);
        }
        if (BgMusicID != null)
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
