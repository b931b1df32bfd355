/*
 * Loads and saves the per-finger calibration thresholds in calibrationDataGlove.txt, one
 * "down,upper" line per finger in First to Fifth order. getPointsFromDisk reads five lines in that
 * order and parses each through getFinger, while savePointsToDisk writes HandDefinition.ToString,
 * which produces the same layout.
 */
using System;
using System.Linq;
using System.IO;

namespace FistStateDetector
{
    class DataReader
    {
        


        public HandDefinition getPointsFromDisk()
        {
            HandDefinition hand = new HandDefinition();
            try
            {
                using (TextReader tr = new StreamReader("calibrationDataGlove.txt"))
                {
                    // If getFinger returns null, addFinger throws on it and the outer catch ends
                    // loading, so this and later fingers stay absent and HandDefinition.getFinger
                    // serves them as 5,5.
                    hand.addFinger(FingerType.First, getFinger(tr.ReadLine()));
                    hand.addFinger(FingerType.Second, getFinger(tr.ReadLine()));
                    hand.addFinger(FingerType.Third, getFinger(tr.ReadLine()));
                    hand.addFinger(FingerType.Fourth, getFinger(tr.ReadLine()));
                    hand.addFinger(FingerType.Fifth, getFinger(tr.ReadLine()));
                }
              
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Problems reading the calibrationDataGlove.txt");
                
            }

            // The hand is returned even after a failure, possibly with only some fingers loaded.
            return hand;
        }



        private FingerDefinition getFinger(string data)
        {
            try
            {
                if (data == null)
                    return null;

                if (!data.Contains(","))
                    return null;

                // "120,150" gives down 120 and upper 150, and fields after the second are ignored;
                // a non-numeric part makes int.Parse throw, which the catch turns into null.
                string[] thresholds = data.Split(',');

                return new FingerDefinition(int.Parse(thresholds[0]), int.Parse(thresholds[1]));
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Problems reading from file: " + ex.Message);
                return null;
            }

        }

        public void savePointsToDisk(HandDefinition hand)
        {
            // Overwrites the whole file with the current definition.
            TextWriter tw = new StreamWriter("calibrationDataGlove.txt");
            tw.Write(hand.ToString());
            tw.Close();
        }
    }
}
