/// <summary>
/// Kinds of mission task; EatAbility reports Eat for the player.
/// </summary>
public enum TaskType
{
    None,
    Eat,
    KillPeacefulAnimal,
    KillPredator,
    KillBoss,
    MoveFemaleToHome,
    MakeAChild,
    GrowAChild,
    GrowCockroach
}
