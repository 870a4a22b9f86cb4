/*
 * On activation starts one loop, chosen by type, that keeps calling Act while the ability is
 * active; None starts nothing. The Update and FixedUpdate loops overwrite refreshTime with the
 * frame step before each Act, while TimedDelay uses refreshTime as its configured interval. A
 * positive delay makes a single extra wait before an Act and is then used up; a negative delay is
 * reset to 0.
 */
using System.Collections;

public class PassiveAbility : Ability
{
	[UnityEngine.Header("Passive")]
	public RefreshType type;
	public float refreshTime;
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public float delay;
	
	UnityEngine.Coroutine mainCoroutine;

	public enum RefreshType { Update, FixedUpdate, TimedDelay, None }

    protected override void OnActivate()
    {
		base.OnActivate();

		switch (type)
        {
			case RefreshType.Update:
				mainCoroutine = StartCoroutine(UpdateCoroutine());
				break;
			case RefreshType.FixedUpdate:
				mainCoroutine = StartCoroutine(FixedUpdateCoroutine());
				break;
			case RefreshType.TimedDelay:
				mainCoroutine = StartCoroutine(TimedCoroutine());
				break;
		}
	}
    protected override void OnDeactivate()
    {
		base.OnDeactivate();

		// The handle is cleared so a later deactivate does nothing.
		if (mainCoroutine != null) {
			StopCoroutine(mainCoroutine);
			mainCoroutine = null;
		}
	}

    protected IEnumerator UpdateCoroutine()
    {
        while (active)
        {
			yield return 0;
			if (delay != 0) {
				yield return Delay();
			}
			refreshTime = UnityEngine.Time.deltaTime;
			Act();
		}
	}
    protected IEnumerator FixedUpdateCoroutine()
    {
		while (active)
		{
			yield return new UnityEngine.WaitForFixedUpdate();
			if (delay != 0) {
				yield return Delay();
			}
			refreshTime = UnityEngine.Time.fixedDeltaTime;
			Act();
		}
	}
	
	protected IEnumerator TimedCoroutine()
    {
		while (active)
		{
			yield return new UnityEngine.WaitForSeconds(refreshTime);
			if (delay != 0) {
				yield return Delay();
			}
			Act();
		}
    }

	IEnumerator Delay()
    {
        if (delay > 0) {
            float wait = delay;
            yield return new UnityEngine.WaitForSeconds(wait);
            // Subtracting the whole wait leaves delay at 0, so later iterations skip Delay.
            delay -= wait;
		}
		else if (delay < 0) {
			delay = 0;
		}
	}
}
