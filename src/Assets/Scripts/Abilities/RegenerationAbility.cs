/// <summary>
/// Each Act adds regenSpeed × refreshTime to Health while Satiety is above 0.1, so 0.5 per second
/// over a 0.02 s step adds 0.01; UpdateLevel reads regenSpeed from perLevelRegenerationSpeed by
/// level.
/// </summary>
public class RegenerationAbility : PassiveAbility
{
	public float regenSpeed = .5f;
	public float[] perLevelRegenerationSpeed;

	Health health;
	Satiety satiety;

	public override void AbilityStart()
    {
		base.AbilityStart();

		health = GetAbility<Health>();
		satiety = GetAbility<Satiety>();
    }
	public override void Act()
	{
		base.Act();

		if (satiety.Value > .1f)
		{
			health.Value += regenSpeed * refreshTime;
		}
	}


	public override void UpdateLevel()
    {
		base.UpdateLevel();

		regenSpeed = perLevelRegenerationSpeed[level];
	}
}
