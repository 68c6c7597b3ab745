/*
 * Fills a progress bar and a percentage label at a randomly varying pace, then loads the Menu
 * scene once the accumulated time passes FakeLoadingTime.
 */
using System;
using UI = UnityEngine.UI;


using UnityEngine;

public class FakeLoading : MonoBehaviour
{
    public UI.Image ProgressBar;
    public UI.Text Progress;
    
    private float percent;

    private float time;
    private float speed;

    private float speedTimer;

    public float FakeLoadingTime = 3F;
    
    void Awake()
    {
        time = 0;
    }

	void Update ()
	{
        // The timer grows at a random rate of 0.25 to 1.5 per second, so a new speed between 0.1
        // and 3 is drawn about every 0.7 to 4 seconds.
        speedTimer += Time.deltaTime * UnityEngine.Random.Range(0.25F, 1.5F);
        if (speedTimer > 1)
        {
            speed = UnityEngine.Random.Range(0.1F, 3F);
            speedTimer = 0;
        }

	    time += Time.deltaTime * speed;
	    percent = time/FakeLoadingTime;
	    ProgressBar.fillAmount = percent;
	   
	   Progress.text = "LOADING..." + ((int)(100*percent)).ToString() + "%";
	   
       if (time > FakeLoadingTime)
       {
		   Application.LoadLevel("Menu");
       }
	}
}
