/*
 * One finger's sample: the raw glove value in stateOnGlove and the Open, Closed or Unknown state
 * GloveDataAnalyser derived from it.
 */
namespace FistStateDetector.parts
{
    class Finger
    {
        public FingerType fingerType;
        public int stateOnGlove;
        public FingerState fingerState;

        public Finger(FingerType fingerType, int stateOnGlove, FingerState fingerState)
        {
            this.fingerType = fingerType;
            this.stateOnGlove = stateOnGlove;
            this.fingerState = fingerState;
        }
    }
}
