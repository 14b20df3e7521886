using UnityEngine;

public class HUDFPS : MonoBehaviour {
	// Reports frames/second to the debug HUD.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	
	public float 	updateInterval = 0.5f;

	private float 	accum   = 0; // FPS accumulated over the interval
	private int		frames  = 0; // Frames drawn over the interval
	private float 	timeleft; 	// Left time for current interval
	
	void Start()
	{
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds the scaled rate of this frame, e.g. a 0.02 s frame at timeScale 1 adds 50; the
		// average is taken over the frames, not the elapsed time.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update display and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			
			DebugHUD.Log("FPS", format);
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
