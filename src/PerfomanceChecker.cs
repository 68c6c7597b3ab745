/*
 * Keeps one persistent performance grade and lowers the physics step rate as it rises. Start loads
 * the saved grade, applies it, and starts a coroutine that counts frames over 10-second windows.
 * Any window with fewer than 290 frames (under 29 fps on average) raises the grade by one, saves
 * it to PlayerPrefs and applies it again. The grade only ever goes up, so it carries over between
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerfomanceChecker : MonoBehaviour {

    private static PerfomanceChecker instance;

    public bool isLowFps;
    public bool isVeryLowFps;

    [SerializeField] private int perfomanceGrade;

    /// <summary>
    /// Lazily finds an existing checker, or creates a GameObject holding one, so callers always get
    /// an instance.
    /// </summary>
    public static PerfomanceChecker Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PerfomanceChecker>();
                if (instance == null) {
                    instance = new GameObject("PerfomanceChecker", typeof(PerfomanceChecker)).GetComponent<PerfomanceChecker>();
                }
            }

            return instance;
        }
    }

    public static int PerfomanceGrade { get { return Instance.perfomanceGrade; } }

	// Use this for initialization
	void Start () {
        // Makes this object a root in the hierarchy.
        transform.parent = null;

        Application.targetFrameRate = 200;

        perfomanceGrade = PlayerPrefs.GetInt("PerfomanceGrade", 0);
        UpdatePerfomanceGrade();
        StartCoroutine(CheckPerfomanceGrade());
    }

    IEnumerator CheckPerfomanceGrade()
    {
        yield return new WaitForSeconds(3);
        float frames = Time.frameCount;
        // Starting the baseline 10000 frames back makes the first check see a gap of 10000, so the
        // first pass only records a baseline.
        float lastFramesCount = Time.frameCount - 10000;
        while (true)
        {
            frames = Time.frameCount;
            // Example: 250 frames in the window gives 250 < 290, so the grade goes from 0 to 1 and
            // fixedDeltaTime becomes 0.03.
            if(frames - lastFramesCount < 290)
            {
                Debug.Log((frames - lastFramesCount).ToString() + " frames per 10 seconds");
                perfomanceGrade++;
                PlayerPrefs.SetInt("PerfomanceGrade", perfomanceGrade);
                UpdatePerfomanceGrade();
                yield return new WaitForSeconds(3);
            }
            // The baseline is reset after the extra 3-second wait, so that wait is not counted in
            // the next window.
            lastFramesCount = Time.frameCount;
            yield return new WaitForSeconds(10);
        }
    }

    void UpdatePerfomanceGrade()
    {
        // Cases run in order from 0 up to the grade, so the last matching case wins. Grade 0 gives
        // 0.02, and any grade of 1 or more ends on 0.03.
        for (int i = 0; i <= perfomanceGrade; i++)
        {
            switch (i)
            {
                case 0:
                    Time.fixedDeltaTime = 0.02f;
                    break;
                case 1:
                    Time.fixedDeltaTime = 0.03f;
                    break;
            }
        }
    }
}
