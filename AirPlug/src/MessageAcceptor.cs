/*
 * Declares one method that takes a Message and returns a Message.
 */
namespace AirPlug
{
    public interface MessageAcceptor
    {
        Message acceptMessage(Message message);
    }
}
