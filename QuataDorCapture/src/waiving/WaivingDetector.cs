using System;
using System.Collections;
using System.Linq;
using QuataDorCapture.drawings;

namespace QuataDorCapture.waiving
{
    /// <summary>
    /// Recognises a wave from horizontal positions: a run of strokes in alternate directions with
    /// similar length and speed.
    /// </summary>
    class WaivingDetector
    {
        //Number of directions changes needed before we consider a waiving
        public const int NUM_OF_WAIVES_TO_DETECT_WAIVING = 3;

        /// <summary>
        /// last point
        /// </summary>
        private int lastPointX = 0;

        //represents the gradient
        private int lastGradient = 0;

        //have we detected a waiving
        private bool waivingDetected = false;

        //Number of frames with the current motion type
        private int currentFrames = 0;

        //Calibration board
        private CalibrationBoard calibrationBoard = null;

        //list that will hold the last "NUM_OF_WAIVES_TO_DETECT_WAIVING" direction changes
        private ArrayList waivingPeriods = null;

        /**
         * Percentage of variance that the waiving movement can have
         */ 
        public float movementVarianceInPercentage;

        /// <summary>
        /// Percentage of variance that the gradient can have without being considered a NOT_WAIVING
        /// </summary>
        public float gradientVarianceInPercentage;

        /// <summary>
        /// Defines the smallest waiving in the screen that we should consider
        /// </summary>
        public float smallestWaivingInScreenAreaInPercentage;

        public WaivingDetector()
        {
            calibrationBoard = CalibrationBoard.getCalibrationBoard();
            waivingPeriods = new ArrayList();
            // Length may differ by half of the first stroke, speed by 70% of it, and strokes
            // shorter than 5% of the calibrated width are ignored.
            movementVarianceInPercentage = 0.5f;
            gradientVarianceInPercentage = 0.7f;
            smallestWaivingInScreenAreaInPercentage = 0.05f;
        }

        /// <summary>
        /// Feeds one X position per frame; returns the last result, which holds until the next
        /// accepted direction change.
        /// </summary>
        internal bool detectWaiving(int x)
        {
            int currentGradient = x - lastPointX;
            lastPointX = x;

            currentFrames++;

            // A frame without movement is a pause within the stroke, not a change of direction.
            if (currentGradient == 0)
                return waivingDetected;

            
            //found change in direction
            if (lastGradient * currentGradient <= 0)
            {
                lastGradient = currentGradient;

                /**
                 * If the distance is higher than X percent of the screen then the motion is accepted,
                 * otherwise we ignore the movement.
                 */ 

                WaivingPeriod period = new WaivingPeriod();

                //complete the current period and start another one
                if (waivingPeriods.Count > 0)
                {
                    WaivingPeriod lastPeriod = (WaivingPeriod)waivingPeriods[waivingPeriods.Count - 1];

                    //get distance form the start point to the finish point
                    if (Math.Abs(x - lastPeriod.pointOfStartMotion) < (smallestWaivingInScreenAreaInPercentage * (calibrationBoard.downRight.X - calibrationBoard.downLeft.X)))
                        return waivingDetected;
                    lastPeriod.pointOfFinishingMotion = x;
                    lastPeriod.framesInSameMotion = currentFrames;
                }

                //check if we ended a waiving motion
                waivingDetected = checkForLastWaivings();
                
                //add this new direction to the end of the list
                period.pointOfStartMotion = x;

                // Keeps only the last three periods.
                if (waivingPeriods.Count == NUM_OF_WAIVES_TO_DETECT_WAIVING) waivingPeriods.RemoveAt(0);
                
                waivingPeriods.Add(period);
                currentFrames = 0;
            }
            else
                lastGradient = currentGradient;
            return waivingDetected;
        }


        public String printStringArray(System.Collections.ArrayList myStringArray)
        {
            String toReturn = "";

            foreach (WaivingPeriod s in myStringArray)
            {
                toReturn = toReturn + " " + s.framesInSameMotion;
            }

            return toReturn;
        }


        /// <summary>
        /// Compares the oldest stroke with each later one by length and speed; needs three periods
        /// and a first stroke with frames.
        /// </summary>
        internal bool checkForLastWaivings()
        {
            if (waivingPeriods.Count < NUM_OF_WAIVES_TO_DETECT_WAIVING) return false;

            WaivingPeriod firstPeriod = (WaivingPeriod)waivingPeriods[0];
            if (firstPeriod.framesInSameMotion == 0) return false;

            //Distance per frame
            float firstDistancePerFrame = (float)Math.Abs(firstPeriod.pointOfFinishingMotion - firstPeriod.pointOfStartMotion) / firstPeriod.framesInSameMotion;

            //Variance for gradient
            float varianceForGradient = firstDistancePerFrame * gradientVarianceInPercentage;

            //Distance for first motion in this NUM_OF_WAIVES_TO_DETECT_WAIVING
            float firstDistanceInScreen = Math.Abs(firstPeriod.pointOfFinishingMotion - firstPeriod.pointOfStartMotion);

            if (firstDistanceInScreen < (smallestWaivingInScreenAreaInPercentage * (calibrationBoard.downRight.X - calibrationBoard.downLeft.X)))
                return false;


            //Variance in distance
            float varianceForDistance = firstDistanceInScreen * movementVarianceInPercentage;

            Console.WriteLine("Inside("+waivingPeriods.Count+")");
            Console.WriteLine(firstPeriod.pointOfStartMotion + "," + firstPeriod.pointOfFinishingMotion);
            for (int i = 1; i < waivingPeriods.Count; i++)
            {
                WaivingPeriod currentPeriod = (WaivingPeriod)waivingPeriods[i];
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
