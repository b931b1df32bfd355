/*
 * Receives registered AirPlug messages and extracts their trigger. When a calibration start
 * trigger has source CALIBRATION and topic [start], it calls the assigned IStartCalibration
 * handler. It always returns null.
 */
using System;
using AirPlug;
using AirPlugUtility;

namespace QuataDorCapture
{
    class PlugCommunicator : AirPlugCommunicator
    {
        /// <summary>
        /// Must be assigned before a matching start message arrives, because acceptMessage calls it
        /// directly.
        /// </summary>
        public IStartCalibration startCalibration = null;

        public PlugCommunicator() : base() { }

        public PlugCommunicator(String publishing, String name) : base(publishing, name) { }

        public override Message acceptMessage(Message message)
        {
            Message trigger = MessageProcessor.getTriggerMessage(message);
            Console.WriteLine("Accepted a registered message: " + trigger.content);
            if (trigger.type == "input.manager.calibration.start") {
                // Splits the content at the first "[", so "CALIBRATION[start]" gives source
                // "CALIBRATION" and topic "[start]"; content without "[" makes IndexOf return -1
                // and Substring throw.
                String messageSource = trigger.content.Substring(0, trigger.content.IndexOf("["));
                String messageTopic = trigger.content.Remove(0, messageSource.Length);
                if (messageSource == "CALIBRATION" && messageTopic == "[start]")
                    startCalibration.startCalibration();
            }
            return null;
        }
    }
    interface IStartCalibration
    {
        void startCalibration();
    }
}
