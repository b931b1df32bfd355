/*
 * Fuses the latest finger-shape and wrist-position trigger contents into one gesture label.
 * addMessage keeps only the newest state of each kind, and analyzeMessagesState reads both stored
 * values, so its result reflects whichever messages arrived last.
 */
using System;
using System.Collections.Generic;

using AirPlug;

namespace QuataDorCapture
{
    class DataAnalyzer
    {
        private string extraMarkerData;
        private string markerState;
        private string gloveState;
        

        internal void addMessage(Message triggerMessage)
        {
            if (triggerMessage.type == "input.shape.fingers")
            { 
                gloveState = triggerMessage.content; 
            }
            if (triggerMessage.type == "input.position.wrist")
            { 
                // The wrist content must contain "["; the text before it is the state and the rest
                // is kept as extra data, e.g. "HAND_STABLE[3,4]" gives "HAND_STABLE" and "[3,4]".
                markerState = triggerMessage.content.Substring(0, triggerMessage.content.IndexOf("["));
                extraMarkerData = triggerMessage.content.Remove(0,markerState.Length);
            }
            
        }

        /// <summary>
        /// Checks run in order, so FiveUps with HAND_STABLE yields ATTENTION; until both states
        /// match a rule, the result is UNKNOWN.
        /// </summary>
        public string analyzeMessagesState()
        {
            if ((gloveState == "FiveUps" || gloveState == "Victory") && markerState == "HAND_STABLE")
            { 
                return "ATTENTION"; 
            }
            if ((gloveState == "Pointing") && markerState == "HAND_STABLE")
            { 
                return "POINTING"+extraMarkerData; 
            }
            if ((gloveState == "FiveUps") && markerState == "WAIVING_DETECTED")
            {
                return "WAIVING";
            }
            return "UNKNOWN";
        }
    }
}
