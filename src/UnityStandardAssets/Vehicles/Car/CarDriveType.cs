namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Which wheels receive drive: the front, the rear or all four.
    /// </summary>
    internal enum CarDriveType
    {
        FrontWheelDrive,
        RearWheelDrive,
        FourWheelDrive
    }
}
