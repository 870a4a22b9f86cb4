//союзник: следует за лидером
public class AllyAbility : Ability
{
	public bool isAlly;

	public void SetAlly(Animal leader)
	{
		animal.side = leader.side;
		GetAbility<PathFindAbility>().target = leader.transform;
	}
}
