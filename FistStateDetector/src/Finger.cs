namespace FistStateDetector
{
    /// <summary>
    /// In a reading, Unknown means the value fell between the two thresholds. In a gesture pattern
    /// it means any state.
    /// </summary>
    enum FingerState
    {
        Open,
        Closed,
        Unknown
    }

    enum FingerType
    {
        First,
        Second,
        Third,
        Fourth,
        Fifth
    }

    /// <summary>
    /// When both thresholds are equal there is no Unknown band. For
    /// example 120,120 gives Open at 120 and Closed at 121.
    /// </summary>
    class FingerDefinition
    {
        public FingerType fingerType;
        public int downThreshold;
        public int upperThreshold;

        /* downThreshold - lower border for sensor and under which is considered open
         * upperThreshold - upper border for sensor and over this value, states that sensor is closed
         * in between stands sensor does not know where he is
         **/
        public FingerDefinition(int downThreshold, int upperThreshold)
        {
            this.downThreshold = downThreshold;
            this.upperThreshold = upperThreshold;
        }

        /// <summary>
        /// A single threshold is used for both borders, so this definition has no Unknown band.
        /// </summary>
        public FingerDefinition( int downThreshold)
        {
            this.downThreshold = downThreshold;
            this.upperThreshold = this.downThreshold;
        }

        public override string ToString()
        {
            return downThreshold.ToString() + "," + upperThreshold.ToString();
        }
    }
}
