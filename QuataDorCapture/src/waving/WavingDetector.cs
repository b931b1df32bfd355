using System;
using System.Collections;
using System.Linq;
using QuataDorCapture.drawings;

namespace QuataDorCapture.waving
{
    /// <summary>
    /// Recognises a wave from horizontal positions: a run of strokes in alternate directions with
    /// similar length and speed.
    /// </summary>
    class WavingDetector
    {
        //Number of directions changes needed before we consider it a wave
        public const int NUM_OF_WAVES_TO_DETECT_WAVING = 3;

        /// <summary>
        /// last point
        /// </summary>
        private int lastPointX = 0;

        //represents the gradient
        private int lastGradient = 0;

        //have we detected a wave
        private bool wavingDetected = false;

        //Number of frames with the current motion type
        private int currentFrames = 0;

        //Calibration board
        private CalibrationBoard calibrationBoard = null;

        //list that will hold the last "NUM_OF_WAVES_TO_DETECT_WAVING" direction changes
        private ArrayList wavingPeriods = null;

        /**
         * Percentage of variance that the waving movement can have
         */ 
        public float movementVarianceInPercentage;

        /// <summary>
        /// Percentage of variance that the gradient can have without being considered a NOT_WAIVING
        /// </summary>
        public float gradientVarianceInPercentage;

        /// <summary>
        /// Defines the smallest wave in the screen that we should consider
        /// </summary>
        public float smallestWavingInScreenAreaInPercentage;

        public WavingDetector()
        {
            calibrationBoard = CalibrationBoard.getCalibrationBoard();
            wavingPeriods = new ArrayList();
            // Length may differ by half of the first stroke, speed by 70% of it, and strokes
            // shorter than 5% of the calibrated width are ignored.
            movementVarianceInPercentage = 0.5f;
            gradientVarianceInPercentage = 0.7f;
            smallestWavingInScreenAreaInPercentage = 0.05f;
        }

        /// <summary>
        /// Feeds one X position per frame; returns the last result, which holds until the next
        /// accepted direction change.
        /// </summary>
        internal bool detectWaving(int x)
        {
            int currentGradient = x - lastPointX;
            lastPointX = x;

            currentFrames++;

            // A frame without movement is a pause within the stroke, not a change of direction.
            if (currentGradient == 0)
                return wavingDetected;

            
            //found change in direction
            if (lastGradient * currentGradient <= 0)
            {
                lastGradient = currentGradient;

                /**
                 * If the distance is higher than X percent of the screen then the motion is accepted,
                 * otherwise we ignore the movement.
                 */ 

                WavingPeriod period = new WavingPeriod();

                //complete the current period and start another one
                if (wavingPeriods.Count > 0)
                {
                    WavingPeriod lastPeriod = (WavingPeriod)wavingPeriods[wavingPeriods.Count - 1];

                    //get distance form the start point to the finish point
                    if (Math.Abs(x - lastPeriod.pointOfStartMotion) < (smallestWavingInScreenAreaInPercentage * (calibrationBoard.downRight.X - calibrationBoard.downLeft.X)))
                        return wavingDetected;
                    lastPeriod.pointOfFinishingMotion = x;
                    lastPeriod.framesInSameMotion = currentFrames;
                }

                //check if we ended a waving motion
                wavingDetected = checkForLastWavings();
                
                //add this new direction to the end of the list
                period.pointOfStartMotion = x;

                // Keeps only the last three periods.
                if (wavingPeriods.Count == NUM_OF_WAVES_TO_DETECT_WAVING) wavingPeriods.RemoveAt(0);
                
                wavingPeriods.Add(period);
                currentFrames = 0;
            }
            else
                lastGradient = currentGradient;
            return wavingDetected;
        }


        public String printStringArray(System.Collections.ArrayList myStringArray)
        {
            String toReturn = "";

            foreach (WavingPeriod s in myStringArray)
            {
                toReturn = toReturn + " " + s.framesInSameMotion;
            }

            return toReturn;
        }


        /// <summary>
        /// Compares the oldest stroke with each later one by length and speed; needs three periods
        /// and a first stroke with frames.
        /// </summary>
        internal bool checkForLastWavings()
        {
            if (wavingPeriods.Count < NUM_OF_WAVES_TO_DETECT_WAVING) return false;

            WavingPeriod firstPeriod = (WavingPeriod)wavingPeriods[0];
            if (firstPeriod.framesInSameMotion == 0) return false;

            //Distance per frame
            float firstDistancePerFrame = (float)Math.Abs(firstPeriod.pointOfFinishingMotion - firstPeriod.pointOfStartMotion) / firstPeriod.framesInSameMotion;

            //Variance for gradient
            float varianceForGradient = firstDistancePerFrame * gradientVarianceInPercentage;

            //Distance for first motion in this NUM_OF_WAVES_TO_DETECT_WAVING
            float firstDistanceInScreen = Math.Abs(firstPeriod.pointOfFinishingMotion - firstPeriod.pointOfStartMotion);

            if (firstDistanceInScreen < (smallestWavingInScreenAreaInPercentage * (calibrationBoard.downRight.X - calibrationBoard.downLeft.X)))
                return false;


            //Variance in distance
            float varianceForDistance = firstDistanceInScreen * movementVarianceInPercentage;

            Console.WriteLine("Inside("+wavingPeriods.Count+")");
            Console.WriteLine(firstPeriod.pointOfStartMotion + "," + firstPeriod.pointOfFinishingMotion);
            for (int i = 1; i < wavingPeriods.Count; i++)
            {
                WavingPeriod currentPeriod = (WavingPeriod)wavingPeriods[i];
                // A later stroke with 0 frames would give an infinite speed.
                float currentDistancePerFrame = (float)Math.Abs(currentPeriod.pointOfFinishingMotion - currentPeriod.pointOfStartMotion) / currentPeriod.framesInSameMotion;
                Console.WriteLine(currentPeriod.pointOfStartMotion + "," + currentPeriod.pointOfFinishingMotion);
                if (Math.Abs(firstDistancePerFrame - currentDistancePerFrame) > varianceForGradient)
                {
                    Console.WriteLine("NOT_WAIVING, gradient");
                    return false;
                }

                float currentDistance = Math.Abs(currentPeriod.pointOfFinishingMotion - currentPeriod.pointOfStartMotion);
                if (Math.Abs(firstDistanceInScreen - currentDistance) > varianceForDistance)
                {
                    Console.WriteLine("NOT_WAIVING, length");
                    return false;
                }
            }
            Console.WriteLine("WAIVING");
            return true;
        }
    }
}
