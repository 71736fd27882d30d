/*
 * Implements IPacketSerialize with empty members, so writing or reading it adds or consumes no
 * bytes.
 */
using System;

namespace VallaDor
{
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
