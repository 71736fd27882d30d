using System;

namespace VallaDor
{
    public interface IPacketSerialize
    {
        void WriteToPacket(SendPacket packet);
        void ReadFromPacket(ReceivePacket packet);
    }

    class PacketMarshaling<Type, BaseType> : IPacketSerialize
    {
        public PacketMarshaling()
        {
        }

        public void WriteToPacket(SendPacket packet)
        {
        }

        public void ReadFromPacket(ReceivePacket packet)
        {
        }
    }
}
