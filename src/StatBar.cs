/*
 * Draws a stat bar whose width eases toward fillAmount times its original width on unscaled time,
 * so it keeps moving while timeScale is 0. When fillAmount is set below 0.25 and the bar is
 * active, a coroutine blinks the fader image until the value rises again. FillRaw sets the width
 * at once, with no easing and no blink.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StatBar : MonoBehaviour {
    public Image bar;
    public Image fader;
    Coroutine faderCoroutine;
    /// <summary>
    /// Full-width size, taken from the bar's rect in Awake unless both components are set to
    /// nonzero values in the Inspector.
    /// </summary>
    public Vector2 originSize;

    float _fillAmount = 1;
    public float fillAmount{
        get{
            return _fillAmount;
        }
        set{            
            _fillAmount = value;
            CheckState();
        }
    }

    void Awake(){
        if(originSize.x == 0 || originSize.y == 0){
            originSize = bar.rectTransform.sizeDelta;
        }
    }

    void Update() {
        var size = bar.rectTransform.sizeDelta;
        // Closes about 10 times the frame time of the remaining gap each frame: at 60 fps, about
        // one sixth of the gap.
        size.x = Mathf.Lerp(size.x, _fillAmount * originSize.x, Time.unscaledDeltaTime * 10);
        bar.rectTransform.sizeDelta = size;        
    }

    public void FillRaw(float fillValue){
        // Repeats Awake's capture in case FillRaw runs before Awake.
        if(originSize.x == 0 || originSize.y == 0){
            originSize = bar.rectTransform.sizeDelta;
        }
        var size = bar.rectTransform.sizeDelta;
        size.x = fillValue * originSize.x;        
        bar.rectTransform.sizeDelta = size;
    }

    void CheckState()
    {
        if (fader != null  && gameObject.activeInHierarchy){
            if(_fillAmount < 0.25f)
            {
                // At most one blink coroutine runs at a time. The handle is cleared when the blink
                // ends or the object is disabled, so a later drop below 0.25 starts a new one.
                if (faderCoroutine == null){
                    faderCoroutine = StartCoroutine(FaderCoroutine(Color.white));
                }
            }
            else
            {
                fader.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Alpha starts at 0, so the first pass fades in. Each later pass fades out and back in at 8
    /// per second, about 0.125 s each way. Once the value is at or above 0.25, it ends at full
    /// alpha and clears the handle.
    /// </summary>
    IEnumerator FaderCoroutine(Color fadeColor)
    {
        Color color = fadeColor;
        color.a = 0;
        while (_fillAmount < 0.25f)
        {
            while (_fillAmount < 0.25f && color.a > 0)
            {
                color.a -= Time.deltaTime * 8;
                fader.color = color;
                yield return 0;
            }

            while (_fillAmount < 0.25f && color.a < 1)
            {
                color.a += Time.deltaTime * 8;
                fader.color = color;
                yield return 0;
            }
            color.a = 1;
            fader.color = color;
        }

        color.a = 1;
        fader.color = color;
        faderCoroutine = null;
    }

    void OnDisable(){
        faderCoroutine = null;
    }
}
