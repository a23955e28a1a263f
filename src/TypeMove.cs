/// <summary>
/// The ninja's move state; MoveNinja translates it while it is MoveLeft or MoveRight.
/// </summary>
public enum TypeMove
{
    Idle,
    MoveLeft,
    MoveRight
}
