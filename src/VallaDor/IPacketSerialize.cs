/*
 * Lets a type write itself to a send packet and read itself from a receive packet.
 */
namespace VallaDor
{
    public interface IPacketSerialize
    {
        void WriteToPacket(SendPacket packet);
        void ReadFromPacket(ReceivePacket packet);
    }
}
