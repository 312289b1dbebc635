using UnityEngine;

public class InGameHeader : MonoBehaviour {
	
	public float updateInterval = 0.5F;

    private float accum   = 0; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private string format;
	
	public GUIText FPSLabel;
	
	void Awake () {
	}

	// Use this for initialization
	void Start () {
	
		format = string.Empty;
		timeleft = updateInterval;

	}
	
	// Update is called once per frame
	void Update () {
	
		timeleft -= Time.deltaTime;
        // Sums the per-frame rate scaled by timeScale; averaged when the interval ends, e.g. 30
        // frames summing 1800 give 60.00 FPS.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            float fps = accum/frames;
            format = System.String.Format("{0:F2} FPS",fps);
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
			
			FPSLabel.text = format;
        }
	
	}
}
