/*
 * Turns one glove reply into a Hand by cutting five three-digit readings at fixed offsets and
 * classifying each against the thresholds of the HandDefinition given at construction.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FistStateDetector
{
    class GloveDataAnalyser
    {
        HandDefinition handDefinition;

        public GloveDataAnalyser(HandDefinition definition)
        {
            this.handDefinition = definition;
        }

        public Hand currentHandPosture(String dataFromGlove)
        {
            // A non-empty reply must be at least 31 characters, offset 28 plus 3, and every slice
            // must be digits; otherwise Substring or int.Parse throws, and nothing here catches
            // it.
            if(dataFromGlove == null || dataFromGlove == "")
                return null ;

            // Offset 4 is the First finger and offset 28 the Fifth.
            String first = dataFromGlove.Substring(4, 3);
            // The slices start 6 characters apart, at 4, 10, 16, 22 and 28, each 3 characters
            // long.
            String second = dataFromGlove.Substring(10, 3);
            String third = dataFromGlove.Substring(16, 3);
            String fourth = dataFromGlove.Substring(22, 3);
            String fifth = dataFromGlove.Substring(28, 3);

            Hand hand = new Hand();

            hand.addFinger(FingerType.First,
                new parts.Finger(FingerType.First, int.Parse(first),
                    getFingerState(FingerType.First, first))
                );

            hand.addFinger(FingerType.Second,
                new parts.Finger(FingerType.Second, int.Parse(second),
                    getFingerState(FingerType.Second, second))
                );

            hand.addFinger(FingerType.Third,
                new parts.Finger(FingerType.Third, int.Parse(third),
                    getFingerState(FingerType.Third, third))
                );

            hand.addFinger(FingerType.Fourth,
                new parts.Finger(FingerType.Fourth, int.Parse(fourth),
                    getFingerState(FingerType.Fourth, fourth))
                );

            hand.addFinger(FingerType.Fifth,
                new parts.Finger(FingerType.Fifth, int.Parse(fifth),
                    getFingerState(FingerType.Fifth, fifth))
                );

            return hand;
        }

        private FingerState getFingerState(FingerType fingerType, string sensorValue)
        {

            int value = int.Parse(sensorValue);
            // getFinger never returns null, so an uncalibrated finger is judged against 5,5.
            FingerDefinition finger = handDefinition.getFinger(fingerType);

            // Down is checked before upper. With 100,150: 90 and 100 are Open, 120 is Unknown, 151
            // is Closed; if down exceeds upper, the down check wins.
            if (value <= finger.downThreshold)
                return FingerState.Open;

            if (value > finger.upperThreshold)
                return FingerState.Closed;

            return FingerState.Unknown;

        }



    }
}
