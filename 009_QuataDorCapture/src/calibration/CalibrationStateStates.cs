namespace QuataDorCapture.calibration
{
    /// <summary>
    /// Calibration steps in order; Unknown is set on a wrong marker count and stops the sequence.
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
