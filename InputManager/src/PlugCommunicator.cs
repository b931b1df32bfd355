/*
 * Communicator subclass that feeds each incoming finger or wrist trigger into one DataAnalyzer and
 * publishes the resulting label as an input.manager.fusion message only when it differs from the
 * last one sent.
 */
using System;

using AirPlugUtility;
using AirPlug;

namespace QuataDorCapture
{
    class PlugCommunicator : AirPlugCommunicator
    {

        private DataAnalyzer inputDataAnalyzer;

        private int counter = 0;
        /// <summary>
        /// Last label printed and sent; it starts as null, so the first analysis result is always
        /// sent.
        /// </summary>
        private string oldMessageState;

        public PlugCommunicator()
            : base() 
        {
            inputDataAnalyzer = new DataAnalyzer();
        }

        public PlugCommunicator(string publishing, string name)
            : base(publishing, name)
        {
            inputDataAnalyzer = new DataAnalyzer();
        }

        public override Message acceptMessage(Message message)
        {
            Message triggerMessage = MessageProcessor.getTriggerMessage(message);
            string messageResult;
            if (triggerMessage.type == "input.shape.fingers" || triggerMessage.type == "input.position.wrist")
            {
                inputDataAnalyzer.addMessage(triggerMessage);
                messageResult = inputDataAnalyzer.analyzeMessagesState();
                // Only changes are sent: a repeated ATTENTION goes out once, while POINTING with
                // new wrist data is a different string and goes out again.
                if (messageResult != oldMessageState)
                {
                    oldMessageState = messageResult;
                    Console.WriteLine(messageResult);
                    sendMessage(messageResult, "input.manager.fusion");
                }
            }
            // No reply message is returned for any trigger.
            return null;
        }


    }
}
