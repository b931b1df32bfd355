namespace AirPlug
{
    public class  MessageProcessor
    {
        /*
            Test to see if an incoming message contains a specific trigger message
        If so 
                * return the trigger message
                * else return null to indicate that this isn't a trigger message
        */
        public static Message getTriggerMessage(Message msg)
    {

            // A payload that is not an ObjectDictionary is not a trigger wrapper.
            ObjectDictionary dict = msg.obj as ObjectDictionary;
            if (dict == null)
            {
                return null;
            }

            // Only a dictionary with exactly three entries is treated as a trigger wrapper.
            if (dict.getCount() != 3 )
            {
                return null;
            }

            return (Message)dict.get("TriggerMessage");
        }
    }
}
