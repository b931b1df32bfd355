/*
 * NetworkConnection passes each incoming message here and sends any non-null result back as the
 * reply.
 */
namespace AirPlug
{
    public interface MessageReceiver
    {
        Message receiveMessage(Message message);
    }
}
