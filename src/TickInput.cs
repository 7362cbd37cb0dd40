/// <summary>
/// A struct that declares no members.
/// </summary>
public struct TickInput
{
}
