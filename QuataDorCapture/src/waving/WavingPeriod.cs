namespace QuataDorCapture.waving
{
    /// <summary>
    /// One stroke of a wave between two direction changes.
    /// </summary>
    class WavingPeriod
    {
        public int framesInSameMotion; //number of frames in this motion direction
        public int pointOfStartMotion; //point where the motion started
        public int pointOfFinishingMotion; //point where the motion finished
    }
}
