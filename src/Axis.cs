/// <summary>
/// Selects the horizontal axis, the vertical axis, or both together.
/// </summary>
public enum Axis
{
    X,
    Y,
    XY
}
