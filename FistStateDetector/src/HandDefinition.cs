/*
 * Keeps the calibration thresholds per finger, shared by DataReader, the form and
 * GloveDataAnalyser.
 */
using System.Collections.Generic;
using System.Linq;

namespace FistStateDetector
{
    class HandDefinition
    {
        Dictionary<FingerType, FingerDefinition> fingerTable;

        public HandDefinition()
        {
            fingerTable = new Dictionary<FingerType, FingerDefinition>();
        }

        /// <summary>
        /// Same replace-on-duplicate rule as Hand.addFinger; a null finger throws at the first
        /// line.
        /// </summary>
        internal void addFinger(FingerType fingerType, FingerDefinition finger)
        {
            finger.fingerType = fingerType;
            fingerTable.Remove(fingerType);
            fingerTable.Add(fingerType, finger);
        }

        internal FingerDefinition getFinger(FingerType fingerType)
        {
            if (fingerTable.ContainsKey(fingerType))
                return fingerTable[fingerType];

            // The default is new on each call and is not stored, so changes to it are lost unless
            // it is passed back to addFinger.
            FingerDefinition defaultFinger = new FingerDefinition(5,5);
            defaultFinger.fingerType = fingerType;
            return defaultFinger;

        }

        /// <summary>
        /// Five "down,upper" lines joined by "\n", the format getPointsFromDisk reads; absent
        /// fingers are written as 5,5.
        /// </summary>
        public override string ToString()
        {
            return getFinger(FingerType.First).ToString() + "\n" +
                getFinger(FingerType.Second).ToString() + "\n" +
                getFinger(FingerType.Third).ToString() + "\n" +
                getFinger(FingerType.Fourth).ToString() + "\n" +
                getFinger(FingerType.Fifth).ToString();
        }
    }
}
