/*
 * Shows a cooldown overlay on its parent's Button: SetTimer sets an end time xTime*CD_multiplier
 * ahead, and each LateUpdate blocks the button until then, filling the image by the fraction of
 * cooldown left.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnCd : MonoBehaviour {
	public float timer, duration, startTimer;
	public float CD_multiplier = 1;

	Button button;

	public int water = 0, energy = 0;

	void Start()
	{
		button = transform.parent.GetComponent<Button>();
	}

	void LateUpdate ()
	{
		if(timer > Time.time)
		{
			GetComponent<Image>().enabled = true;
			button.interactable = false;
		}
		else
		{
			button.interactable = true;
		}

		GetComponent<Image>().fillAmount = (timer - Time.time)/(duration);
	}

	public void SetTimer(float xTime)
	{
		duration = xTime * CD_multiplier;
		startTimer = Time.time;
		timer = Time.time + duration;
	}
}
