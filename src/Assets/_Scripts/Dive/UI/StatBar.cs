/*
 * Drives a UI bar whose width follows a fill fraction of its original width, easing there each
 * frame in unscaled time, and pulses a fader image while the fill is below a quarter. Setting
 * FillAmount records the target and runs CheckState, which starts at most one fader coroutine at a
 * time; FillRaw instead sets the width at once. The coroutine clears its own handle when the fill
 * recovers, and OnDisable clears it too, so a later low fill can start a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StatBar : MonoBehaviour
{
    public Image bar, fader, icon;
    public Text timer;
    public float startTime, endTime;

    float fillAmount = 1;
    public float FillAmount
    {
        get
        {
            return fillAmount;
        }
        set
        {
            fillAmount = value;
            CheckState();
        }
    }

    Coroutine faderCoroutine;

    public Vector2 originSize; // Original size of bar (at full) so it will always scale relative to its size

    void Awake()
    {
        // A zero dimension means no size was set in the inspector, so the bar's current size is
        // taken as full.
        if (originSize.x == 0 || originSize.y == 0)
        {
            originSize = bar.rectTransform.sizeDelta;
        }

        if (timer != null)
        {
            startTime = Time.time;
        }
    }

    void OnDisable()
    {
        faderCoroutine = null;
    }

    void Update()
    {
        Vector2 tempSize = bar.rectTransform.sizeDelta;
        // Scaling by unscaledDeltaTime*8 keeps the bar moving while time is paused; at 60 fps each
        // frame closes about 13% of the gap.
        tempSize.x = Mathf.Lerp(tempSize.x, fillAmount * originSize.x, Time.unscaledDeltaTime * 8);
        bar.rectTransform.sizeDelta = tempSize;
    }

    public void FillRaw(float fillValue)
    {
        if(originSize.x == 0 || originSize.y == 0)
        {
            originSize = bar.rectTransform.sizeDelta;
        }

        Vector2 tempSize = bar.rectTransform.sizeDelta;
        tempSize.x = fillValue * originSize.x;
        bar.rectTransform.sizeDelta = tempSize;
    }

    void CheckState()
    {
        // Coroutines can't be started on an inactive object, so the check is skipped then.
        if (fader != null && gameObject.activeInHierarchy)
        {
            if (fillAmount < 0.25f)
            {
                if (faderCoroutine == null)
                {
                    faderCoroutine = StartCoroutine(FaderCoroutine(Color.white));
                }
            }
            else
            {
                fader.color = Color.white;
            }
        }
    }

    IEnumerator FaderCoroutine(Color fadeColor)
    {
        fadeColor.a = 0;
        while (fillAmount < 0.25f)
        {
            while (fillAmount < 0.25f && fadeColor.a > 0)
            {
                fadeColor.a -= Time.deltaTime * 8;
                fader.color = fadeColor;
                yield return 0;
            }

            while (fillAmount < 0.25f && fadeColor.a < 1)
            {
                fadeColor.a += Time.deltaTime * 8;
                fader.color = fadeColor;
                yield return 0;
            }

            fadeColor.a = 1;
            fader.color = fadeColor;
        }

        fadeColor.a = 1;
        fader.color = fadeColor;
        faderCoroutine = null;
    }
}
