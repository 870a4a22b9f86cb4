//полёт
public class FlyAbility : MoveAbility
{
}
