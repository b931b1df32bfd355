namespace QuataDorCapture.calibration
{
    /// <summary>
    /// Calibration runs through the four corners clockwise, starting at the upper left.
    /// </summary>
    enum CalibrationStateStates
    {
        StartState,
        CalibrationStarted,
        UpperLeft,
        UpperRight,
        BottomRight,
        BottomLeft,
        EndState,
        Unknown
    }
}
