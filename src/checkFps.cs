using UnityEngine;

public class checkFps : MonoBehaviour
{
    public UnityEngine.UI.Text FpsTxt;

    private float _Num;



    float deltaTime = 0.0f;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This is an exponential moving average of frame time, with each frame adding 10% of the
        // difference.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        // For example, a smoothed frame time of 0.02 s displays 50.
        float fps = 1.0f / deltaTime;
        FpsTxt.text =fps.ToString();
    }

}
