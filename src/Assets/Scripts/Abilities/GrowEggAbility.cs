//время роста яйца по уровню
public class GrowEggAbility : Ability
{
	public float currentGrowTime = 10;
	public float[] perLevelGrowTime;

	public override void UpdateLevel()
	{
		base.UpdateLevel();

		currentGrowTime = perLevelGrowTime[level];
	}
}
