/*
 * Shows the average frame rate over each updateInterval, coloured red below 10, yellow below 30
 * and green otherwise.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public  float updateInterval = 0.5F;
	
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	void Start()
	{
		if(!guiText)
		{
			enabled = false;
			
			return;
		}
		
		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate scaled by timeScale, e.g. deltaTime 0.02 at timeScale 1
		// adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if(timeleft <= 0.0)
		{
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			guiText.text = format;
			
			if(fps < 10)
				guiText.material.color = Color.red;
			else if(fps < 30)
				guiText.material.color = Color.yellow;
			else 
				guiText.material.color = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
