/// <summary>
/// Two-valued flare kind, either negative or positive.
/// </summary>
public enum FlareType
{
    Negative,
    Positive
}
