//метка босса (человек): пока жив, бьёт игрока, подошедшего на расстояние удара
public class BossAbility : PassiveAbility
{
	public override void Act()
	{
		base.Act();

		WeaponAttackAbility weapon = GetAbility<WeaponAttackAbility>();
		weapon.targetPos = Player.Instance.transform.position;
		weapon.Act();
	}
}
