/*
 * Declares the contract for objects that render themselves as XML and move as numbered binary
 * chunks through caller-supplied buffers.
 */
namespace AirPlug
{
    public interface AIRBase
    {
        string toXML();

        //functions for binary data transfer
        int getBinarySize(int chunk);
        int getBinaryChunkCount();
        int toBinaryBuffer(int chunk, byte[] data, int offset, int maxlen);
        bool fromBinaryBuffer(int chunk, byte[] data, int offset, int len);
    }
}
