/// <summary>
/// Lists seven character states, in order from Init through Climb, Jump, Stay, Thunder, Death and
/// Drop.
/// </summary>
public enum CharacterStatueEnum
{
    Init,
    Climb,
    Jump,
    Stay,
    Thunder,
    Death,
    Drop
}
