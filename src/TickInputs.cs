/// <summary>
/// A class with no members of its own.
/// </summary>
public class TickInputs
{
}
