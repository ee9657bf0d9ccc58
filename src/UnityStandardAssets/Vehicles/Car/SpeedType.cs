namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Unit for speed, either miles or kilometres per hour.
    /// </summary>
    internal enum SpeedType
    {
        MPH,
        KPH
    }
}
