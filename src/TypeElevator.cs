/// <summary>
/// The way an ElevatorDown moves when nobody rides it.
/// </summary>
public enum TypeElevator
{
    MoveDown,
    MoveUp
}
