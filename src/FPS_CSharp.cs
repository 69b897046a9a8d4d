using UnityEngine;
using UnityEngine.UI;

public class FPS_CSharp : MonoBehaviour {

	public static FPS_CSharp instance;
    public float frameRate = 0;
	public Text txt;
	// Update interval in seconds. Modify this to.. you know. Modify how often the fps should update.
	public float fps_updateInterval = 0.2f;

	private float   fps_accum = 0;    // FPS accumulated over the interval
	private float   fps_frames = 0;      // Frames drawn over the interval
	private float   fps_timeleft;      // Left time for current interval

	private void Awake() {
		instance = this;
	}

	void Start()
	{
        if(txt == null) {
            txt = GetComponent<Text>();
        }
		fps_timeleft = fps_updateInterval;

	}

	void Update()
	{
		fps_timeleft -= Time.deltaTime;
		// Adds this frame's instant rate scaled by timeScale, so a paused game with timeScale 0
		// reports 0.
		fps_accum += Time.timeScale/Time.deltaTime;
		++fps_frames;

		// Interval ended - update GUI text and start new interval
		if( fps_timeleft <= 0.0 )
		{
			// Mean of the per-frame rates: 12 frames at 60 each sum to 720, and 720 / 12 gives 60.
			frameRate = Mathf.Floor(fps_accum / fps_frames);

            if(txt != null) {
                txt.text = "FPS - " + frameRate;
            }
			fps_timeleft = fps_updateInterval;
			fps_accum = 0;
			fps_frames = 0;
		}
	}
}
