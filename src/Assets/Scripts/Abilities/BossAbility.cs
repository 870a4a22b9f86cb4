//метка босса (человек)
public class BossAbility : Ability
{
}
