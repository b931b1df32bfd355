/*
 * Describes gestures as a required state per finger and finds the one a Hand matches. Each
 * definition holds a five-entry array in First to Fifth order, where Unknown means any state is
 * accepted. HandGesturesHolder registers FiveUps, Pointing and Victory, and getHandGestureType
 * returns the first that matches or Unknown. Thumb_Up has no definition, so it is never returned.
 */
using System.Collections.Generic;
using System.Linq;
using FistStateDetector.parts;

namespace FistStateDetector.definitions
{
    enum HandGestureType
    {
        FiveUps,
        Victory,
        Pointing,
        Thumb_Up,
        Unknown
    }

    abstract class HandGestureDefinition
    {
        public HandGestureType gestureType;
        public FingerState[] fingerState ;

        /// <summary>
        /// The hand needs all five fingers. A measured Unknown finger matches only a wildcard
        /// entry; Closed, Open, Closed, Closed, Closed matches Pointing but not Victory.
        /// </summary>
        public bool isGesture(Hand hand)
        {           
            if (hand == null)
                return false;
            
            if(fingerState[0] != FingerState.Unknown && fingerState[0] != hand.getFinger(FingerType.First).fingerState)
                return false;
            
            if (fingerState[1] != FingerState.Unknown && fingerState[1] != hand.getFinger(FingerType.Second).fingerState)
                return false;

            if (fingerState[2] != FingerState.Unknown && fingerState[2] != hand.getFinger(FingerType.Third).fingerState)
                return false;

            if (fingerState[3] != FingerState.Unknown && fingerState[3] != hand.getFinger(FingerType.Fourth).fingerState)
                return false;

            if (fingerState[4] != FingerState.Unknown && fingerState[4] != hand.getFinger(FingerType.Fifth).fingerState)
                return false;
            

            return true;
        }      
    }

    class FiveUpsHandGestureDefinition : HandGestureDefinition
    {
        public FiveUpsHandGestureDefinition()
        {
            this.gestureType = HandGestureType.FiveUps;
            this.fingerState = new FingerState[]{
                 FingerState.Open,
                 FingerState.Open,
                 FingerState.Open,
                 FingerState.Open,
                 FingerState.Open
            } ;
        }
    }

    class VictoryHandGestureDefinition : HandGestureDefinition
    {
        public VictoryHandGestureDefinition()
        {
            this.gestureType = HandGestureType.Victory ;
            this.fingerState = new FingerState[]{
                 FingerState.Closed,
                 FingerState.Open,
                 FingerState.Open,
                 FingerState.Closed,
                 FingerState.Closed
            } ;
        }
    }

    class PointingHandGestureDefinition : HandGestureDefinition
    {
        public PointingHandGestureDefinition()
        {
            this.gestureType = HandGestureType.Pointing;
            // The first entry is a wildcard, so the first finger may be in any state.
            this.fingerState = new FingerState[]{
                 FingerState.Unknown,
                 FingerState.Open,
                 FingerState.Closed,
                 FingerState.Closed,
                 FingerState.Closed
            } ;
        }
    }

 

    class HandGesturesHolder 
    {
        
        public Dictionary <HandGestureType, HandGestureDefinition> gesturesHolder;

        public HandGesturesHolder()
        {
            
            gesturesHolder = new Dictionary<HandGestureType, HandGestureDefinition>();
            
            gesturesHolder.Add(HandGestureType.FiveUps, new FiveUpsHandGestureDefinition());
            gesturesHolder.Add(HandGestureType.Pointing, new PointingHandGestureDefinition());
            gesturesHolder.Add(HandGestureType.Victory, new VictoryHandGestureDefinition());
            
            
        }

        public HandGestureType getHandGestureType(Hand hand)
        {
            if (hand == null)
                return HandGestureType.Unknown;

            // The three patterns differ on the Third finger (FiveUps and Victory need Open,
            // Pointing needs Closed) and on the First (Victory needs Closed, FiveUps Open), so at
            // most one matches and the Dictionary's enumeration order does not change the result.
            foreach (HandGestureDefinition gesture in gesturesHolder.Values)
                if (gesture.isGesture(hand))
                    return gesture.gestureType;

            // Returned when no registered pattern matches.
            return HandGestureType.Unknown ;
        }
    }
}
