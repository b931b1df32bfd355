namespace QuataDorCapture.calibration
{
    /// <summary>
    /// Calibration steps in order; Unknown is set on a wrong marker count and stops the sequence.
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

        Unknown,
        EndState
    }
}
