/// <summary>
/// What a box drops, or what a dropped item is.
/// </summary>
public enum TypeBonues
{
    Null,
    Gift,
    Bomb,
    Random
}
