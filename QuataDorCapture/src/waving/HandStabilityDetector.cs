/*
 * Reports a hand as held still once the most recent positions fill a fixed-size buffer and every
 * one lies strictly within a radius of their mean. detectHolding appends each position, dropping
 * the oldest when full, and analyzeDataInBuffer decides. The radius is 4% of the calibrated
 * bottom-edge width, read from CalibrationBoard at construction, so later recalibration does not
 * change it.
 */
using System;
using System.Collections;
using System.Linq;
using QuataDorCapture.drawings;

namespace QuataDorCapture.waving
{
    class HandStabilityDetector
    {
        private double handInStablePositionTime;
        private int framePickingPeriod;
        private int currentFrameCounter;
        private int cameraFrameRate;
        private int sizeOfHandPositionsBuffer;
        private bool firstFrameCaptured = false;
        private bool methodCalibrated = false;
        private HandPosition currentHandPosition;
        private ArrayList handPositionsBuffer;
        private double percentOfScreenInRadius;
        private double radiusOfMovement;
        private DateTime lastMeasure;
        private DateTime timeOfFirstFrameArrival;
        private TimeSpan timeBetweenFrames;
        public HandStabilityDetector(int cameraFrameRate)
        {
            //Note: this seems to be the only avalibale setting to change
            handInStablePositionTime = 2.5;
            framePickingPeriod = 1;
            // This assigns the parameter, so the buffer size is always 2.5 * 20 / 1 = 50 positions
            // and the field below becomes 20 whatever is passed.
            cameraFrameRate = 20;
            sizeOfHandPositionsBuffer = Convert.ToInt32(handInStablePositionTime * cameraFrameRate) / framePickingPeriod;
            currentFrameCounter = 0;
            percentOfScreenInRadius = 0.04;
            currentHandPosition = new HandPosition();
            this.cameraFrameRate = cameraFrameRate;
            handPositionsBuffer = new ArrayList();
            lastMeasure = DateTime.Now;
            CalibrationBoard board = CalibrationBoard.getCalibrationBoard();
            // For example, a calibrated bottom edge from 12 to 335 gives 323 * 0.04 = 12.92.
            radiusOfMovement = (board.downRight.X - board.downLeft.X) * percentOfScreenInRadius;
        }

        internal bool detectHolding(int x, int y)
        {
            currentFrameCounter++;
            currentHandPosition.x = x;
            currentHandPosition.y = y;
            currentFrameCounter = 0;
            //Add newest position and remove the oldest position from buffer

            if (sizeOfHandPositionsBuffer <= handPositionsBuffer.Count) 
            {
                // Drops the oldest entry first, so the buffer never grows past
                // sizeOfHandPositionsBuffer.
                handPositionsBuffer.RemoveAt(0);
            }

            handPositionsBuffer.Add(currentHandPosition);
            currentHandPosition = new HandPosition();


            return analyzeDataInBuffer();
        }

        /// <summary>
        /// Returns false until the buffer is full, so the first 49 calls after construction report
        /// no holding; after that, a single position at or beyond the radius from the mean is
        /// enough for false.
        /// </summary>
        private Boolean analyzeDataInBuffer()
        {
            //Check if there enough points in the buffer
            if (handPositionsBuffer.Count < sizeOfHandPositionsBuffer)
                return false;

            //Calculate the center of mass
            double cmX = 0;
            double cmY = 0;

            for (int i = 0; i < handPositionsBuffer.Count; i++)
            {
                HandPosition pos = (HandPosition)handPositionsBuffer[i];
                cmX = cmX + pos.x;
                cmY = cmY + pos.y;
            }

            cmX = cmX / handPositionsBuffer.Count;
            cmY = cmY / handPositionsBuffer.Count;

            for (int i = 0; i < handPositionsBuffer.Count; i++)
            {
                HandPosition pos = (HandPosition)handPositionsBuffer[i];

                if (!checkIfPointNearCenterOfMass(pos, cmX, cmY))
                    return false;
            }

            return true;
        }

        private bool checkIfPointNearCenterOfMass(HandPosition position, double centerX, double centerY)
        {
            double distanceToCM = Math.Sqrt((position.x - centerX) * (position.x - centerX) + (position.y - centerY) * (position.y - centerY));
            // The comparison is strict: a point exactly at the radius counts as moving.
            if (radiusOfMovement > distanceToCM)
                return true;
            else
                return false;
        }

        
    }
}
