/*
 * Holds one parsed Finger reading per FingerType for a single glove sample.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FistStateDetector.parts;
using RS232Serial;
using FistStateDetector.definitions;

namespace FistStateDetector
{
    internal class Hand
    {
        Dictionary<FingerType, Finger> fingerTable;

        public Hand()
        {
            fingerTable = new Dictionary<FingerType, Finger>();
        }

        internal void addFinger(FingerType fingerType, Finger finger)
        {
            // The finger's own type is overwritten so it always matches its key, and Remove before
            // Add replaces an existing entry instead of throwing on a duplicate key.
            finger.fingerType = fingerType;
            fingerTable.Remove(fingerType);
            fingerTable.Add(fingerType,finger);
        }

        /// <summary>
        /// Returns null for a type not added; ToString, isGesture and lightUpTheLabels call members
        /// on the result, so they need all five fingers, which currentHandPosture always adds.
        /// </summary>
        internal Finger getFinger(FingerType fingerType)
        {
            if (fingerTable.ContainsKey(fingerType))
             return fingerTable[fingerType];
            
            return null;
            
        }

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
