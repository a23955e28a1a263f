/// <summary>
/// The game events posted and listened to through Dev90Lib.Observer.
/// </summary>
public enum EventID
{
    MissionComplete,
    PlayerDie,
    BonuesRuby
}
