/// <summary>
/// When AddEfectGround puts a ground effect: on entering the map, on leaving it, or both.
/// </summary>
public enum TypeCollider
{
    AllCollider,
    ColTriggerEnter,
    ColTriggerExit
}
