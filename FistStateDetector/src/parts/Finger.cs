namespace FistStateDetector.parts
{
    /// <summary>
    /// One finger in a reading: the raw sensor value and the state judged from it.
    /// </summary>
    class Finger
    {
        public FingerType fingerType;
        public int stateOnGlowe;
        public FingerState fingerState;

        public Finger(FingerType fingerType, int stateOnGlove, FingerState fingerState)
        {
            this.fingerType = fingerType;
            this.stateOnGlowe = stateOnGlove;
            this.fingerState = fingerState;
        }
    }
}
