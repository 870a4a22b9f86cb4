/*
 * HUD controller reached through a lazily found singleton: it writes money to every counter text,
 * fades a full-screen image, and drives progress bars. The shared progressBar is animated by one
 * coroutine at a time, tracked in progressBarCoroutine, so ShowProgress, ShowProgressBar and
 * ResetProgressBar stop the previous run first. NewProgressBar instead clones the template into
 * the layout container and animates each copy in its own untracked coroutine, which destroys it
 * when done.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-editable pairing of a StatAbility with a Bar.
/// </summary>
[System.Serializable]
public class StatUpgrade
{
    public StatAbility ability;
    public Bar bar;
}

public class UIController : MonoBehaviour
{
    private static UIController instance;

    public Text[] moneyCounters;

    public StatUpgrade[] statsUpgrades;

    public LayoutGroup progressBarsContainer;
    public StatBar templateProgressBar;

    public Image fadeScreen, damageFader;

    public static UIController Instance
    {
        get
        {
            // The first access searches the scene and caches the result; if none exists it stays
            // null and the search repeats on the next call.
            if (instance == null)
                instance = GameObject.FindObjectOfType<UIController>();
            return instance;
        }
    }

    public void SetMoney (int money)
    {
        string moneyString = money.ToString();

        for (int i = 0; i < moneyCounters.Length; i++)
        {
            moneyCounters[i].text = moneyString;
        }
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public StatBar progressBar;
    public Image progressBarIcon;

    public void NewProgressBar(Sprite sprite, float startValue, float targetValue, float duration, bool ignoreTimeScale)
    {
        // Assigning parent keeps the copy's world transform, so its local scale is then reset to
        // the template's, and FillRaw gives it the start width at once.
        StatBar newProgressBar = Object.Instantiate(templateProgressBar.gameObject).GetComponent<StatBar>();
        newProgressBar.transform.parent = progressBarsContainer.transform;
        newProgressBar.transform.localScale = templateProgressBar.transform.localScale;
        newProgressBar.FillRaw(startValue);

        if (newProgressBar.icon != null)
        {
            newProgressBar.icon.sprite = sprite;
        }

        if(targetValue > 1)
        {
            targetValue = 1;
        }

        newProgressBar.gameObject.SetActive(true);
        StartCoroutine(ProgressBarCoroutine(newProgressBar, startValue, targetValue, duration, ignoreTimeScale));
    }

    Coroutine progressBarCoroutine;

    /// <summary>
    /// Sets the shared bar's target straight to targetValue, letting StatBar ease toward it, and
    /// hides the bar after duration.
    /// </summary>
    public void ShowProgress (Sprite sprite, float targetValue, float duration, bool ignoreTimeScale)
    {
        if (progressBarCoroutine != null)
        {
            StopCoroutine(progressBarCoroutine);
        }

        progressBarIcon.sprite = sprite;

        if(targetValue > 1)
        {
            targetValue = 1;
        }

        progressBarCoroutine = StartCoroutine(ProgressCoroutine(targetValue, duration, ignoreTimeScale));
    }

    /// <summary>
    /// Stops any running animation, swaps the icon and sets the width directly without changing
    /// FillAmount.
    /// </summary>
    public void ResetProgressBar (Sprite sprite, float value)
    {
        if (progressBarCoroutine != null)
        {
            StopCoroutine(progressBarCoroutine);
        }

        progressBarIcon.sprite = sprite;
        progressBar.FillRaw(value);
    }

    public void ShowProgressBar (Sprite sprite, float startValue, float targetValue, float duration, bool ignoreTimeScale)
    {
        if (progressBarCoroutine != null)
        {
            StopCoroutine(progressBarCoroutine);
        }

        progressBar.FillRaw(startValue);

        progressBarIcon.sprite = sprite;

        if (targetValue > 1)
        {
            targetValue = 1;
        }

        progressBarCoroutine = StartCoroutine(ProgressBarCoroutine(startValue, targetValue, duration, ignoreTimeScale));
    }

    IEnumerator ProgressCoroutine(float targetValue, float duration, bool ignoreTimeScale)
    {
        // Real time lets the wait end while Time.timeScale is 0; WaitForSeconds below uses scaled
        // time.
        float time = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;

        progressBar.gameObject.SetActive(true);
        progressBar.FillAmount = targetValue;

        if (ignoreTimeScale)
        {
            while (time + duration > Time.realtimeSinceStartup)
            {
                yield return 0;
            }
        }
        else
        {
            yield return new WaitForSeconds(duration);
        }

        progressBar.gameObject.SetActive(false);
    }

    IEnumerator ProgressBarCoroutine(float startValue, float targetValue, float duration, bool ignoreTimeScale)
    {
        float time = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time, 
            currentTime, timer, currentValue;

        progressBar.gameObject.SetActive(true);

        // Linear fill: with start 0.2, target 1 and duration 2, one second in gives timer 0.5 and
        // FillAmount 0.6. The loop exits before timer reaches 1, so the last value set is just
        // under the target.
        while (time + duration > ((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time))
        {
            currentTime = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;
            timer = (currentTime - time) / duration;
            currentValue = startValue + ((targetValue - startValue) * timer);
            progressBar.FillAmount = currentValue;
            yield return 0;
        }

        // The bar stays visible for one extra second at its final value before hiding.
        while (time + duration + 1 > ((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time))
        {
            yield return 0;
        }

        progressBar.gameObject.SetActive(false);
    }

    IEnumerator ProgressBarCoroutine(StatBar targetBar, float startValue, float targetValue, float duration, bool ignoreTimeScale)
    {
        float time = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time, 
            currentTime, timer, currentValue;

        targetBar.gameObject.SetActive(true);

        while (time + duration > ((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time))
        {
            currentTime = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;
            timer = (currentTime - time) / duration;
            currentValue = startValue + ((targetValue - startValue) * timer);
            targetBar.FillAmount = currentValue;
            if(targetBar.timer != null)
            {
                // Shows whole seconds left, truncated: at 2.7 seconds remaining it shows 2.
                targetBar.timer.text = ((int)(duration - (timer * duration))).ToString();
            }
            yield return 0;
        }

        while (time + duration + 1 > ((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time))
        {
            yield return 0;
        }

        targetBar.gameObject.SetActive(false);
        // Each clone is destroyed after its animation, so finished bars don't pile up in the
        // container.
        Destroy(targetBar.gameObject);
    }

    Coroutine fadeCoroutine;
    /// <summary>
    /// The fade is timed in real time so it runs while paused; starting a new one stops the
    /// previous and fades from wherever that one left the color.
    /// </summary>
    public void FadeTo (Color color, float duration = 1)
    {
        if(fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = StartCoroutine(FadeCoroutine(color, duration));
    }

    IEnumerator FadeCoroutine (Color color, float duration)
    {
        Color originalColor = fadeScreen.color;
        float time, timer;

        time = Time.realtimeSinceStartup;

        while (time + duration > Time.realtimeSinceStartup)
        {
            timer = (Time.realtimeSinceStartup - time) / duration;
            fadeScreen.color = Color.Lerp(originalColor, color, timer);
            yield return 0;
        }

        // Snaps to the exact color, since the loop ends before timer reaches 1.
        fadeScreen.color = color;
    }
}
