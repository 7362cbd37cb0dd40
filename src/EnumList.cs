/// <summary>
/// Shared enums for ambiance themes, bot difficulty levels and ball modifier kinds.
/// </summary>
public enum AmbianceType
{
    Beach,
    Japan
}

public enum BotLevel
{
    Easy,
    Medium,
    Hard
}

public enum BallModifierType
{
    Neutral,
    Spike,
    Explosive,
    Trail,
    Fire,
    Freeze,
    BlackHole,
    Ninja,
    HotPotato
}
