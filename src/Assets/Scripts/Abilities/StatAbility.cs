/*
 * Holds a stat value clamped to 0..maxValue and raises OnLowValue or OnNormalValue when a write
 * crosses lowValue. For the player it also mirrors the value as a fraction on statBar. The setter
 * ignores every write while inMenu, so only AbilityAwake's direct field write sets the value in
 * that state.
 */
using UnityEngine;

public class StatAbility : PassiveAbility
{
	public StatBar statBar;

	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	[SerializeField]
	private float value;
	public float Value
	{
		get { return value; }
		set
        {
			if (!inMenu)
			{
				// Crossings are tested on the raw incoming value before clamping: with lowValue
				// 0.25, going from 0.3 to 0.2 fires OnLowValue, and going from 0.2 to 0.3 fires
				// OnNormalValue.
				if (value < lowValue && this.value >= lowValue)
				{
					OnLowValue();
				}
				else if (value > lowValue && this.value <= lowValue)
				{
					OnNormalValue();
				}

				if (value <= maxValue)
				{
					if (value > 0)
					{
						this.value = value;
					}
					else
					{
						this.value = 0;
					}
				}
				else { this.value = maxValue; }

				if (playerAbility) {
					statBar.FillAmount = this.value / maxValue;
				}
			}
		}
	}

	public float lowValue = .25f;
	
	public float maxValue = 100;

	public float maxValueMultiplier = 1;

	public int[] perLevelStats;

	public override void AbilityAwake()
    {
		// Writes the field directly, so no callbacks fire and the bar is not touched.
		value = maxValue;
		base.AbilityAwake();
    }
	public override void AbilityStart()
	{
		base.AbilityStart();

		Value = maxValue;
	}

	protected virtual void OnNormalValue() { }
	protected virtual void OnLowValue() { }
	
	public override void UpdateLevel()
    {
		base.UpdateLevel();

		// The current value is not clamped to the new maximum here; UpdateToMaxValue refills it.
		maxValue = perLevelStats[level] * maxValueMultiplier;
    }

	public virtual void UpdateToMaxValue()
    {
		Value = maxValue;
	}
}
