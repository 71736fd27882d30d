/*
 * Holds one received packet. NetClient copies a complete frame in with SetBuffer;
 * ReadHeaderWithDecrypt then decrypts it, checks it and reads the 12-byte header, leaving the
 * reader at the body. The Read methods then consume fields in the order the sender wrote them.
 * Strings and lists carry a UInt16 length or count prefix that matches SendPacket's writers.
 * Instances come from a shared pool through Create and return to it through Release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace VallaDor
{
    public class ReceivePacket : Packet
    {
        public ReceivePacket()
        {
            m_reader = new BinaryReader(m_memoryStream);
        }

        public ReceivePacket(Int32 size)
          : base(size)
        {
            m_reader = new BinaryReader(m_memoryStream);
        }

        /// <summary>
        /// Shared pool, created on the first Create.
        /// </summary>
        public static MemoryPool<ReceivePacket> m_memoryPool;
      
        /// <summary>
        /// Marks the instance as pool-owned and resets its header values and position, so SetBuffer
        /// writes from offset 0.
        /// </summary>
        public static ReceivePacket Create()
        {
            if (m_memoryPool == null)
            {
                m_memoryPool = new MemoryPool<ReceivePacket>(512, 512, 660000);
            }

            ReceivePacket packet = m_memoryPool.Alloc();
            packet.m_allocFromPool = true;
            packet.Init();

            return packet;
        }

        /// <summary>
        /// Returns the packet to the pool once; packets not made by Create, or already released,
        /// are ignored.
        /// </summary>
        public void Release()
        {
            if (m_allocFromPool == false)
            {
                return;
            }

            m_allocFromPool = false;
            m_memoryPool.Free(this);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// The reader is bound to the old stream, so it is rebuilt whenever Resize replaces the
        /// stream.
        /// </summary>
        protected override bool Resize(Int32 newSize)
        {
            if (base.Resize(newSize) == true)
            {
                m_reader = new BinaryReader(m_memoryStream);
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Writes at the current position, so Init must come first for the frame to start at 0, as
        /// NetClient does. The stream grows to fit count, and m_size is read from the first two
        /// bytes. crypt defaults to true, marking the data as still encrypted.
        /// </summary>
        public void SetBuffer(Byte[] buffer, Int32 offset, Int32 count, bool crypt = true)
        {
            if (count > m_memoryStream.Capacity)
            {
                Resize(count);
            }

            m_crypt = crypt;
            m_memoryStream.Write(buffer, offset, count);
            m_size = BitConverter.ToUInt16(m_memoryStream.GetBuffer(), 0);
        }

        /// <summary>
        /// The encrypted region is everything after the 2-byte size, rounded up to a multiple of 8.
        /// Example: m_size 17 gives 15, rounded to 16, so 16 bytes from offset 2 are decrypted. The
        /// sender stored the XOR of all the other bytes in the hash field, so the XOR of the
        /// decrypted frame must be 0. m_crypt is cleared so a second call does not decrypt again.
        /// </summary>
        public void ReadHeaderWithDecrypt()
        {
            if (m_crypt == true)
            {
                Byte[] buffer = m_memoryStream.GetBuffer();

                Int32 size = m_size - 2;
                if (size % 8 != 0)
                {
                    size = (((size / 8) + 1) * 8);
                }
                size += 2;

                // decrypt
                CryptTEA.DecryptSimple(buffer,
                                 2,
                                 size - 2,
                                 m_cryptKey);

                // check valid
                Int32 hash = 0;
                for (Int32 i = 0; i < size; ++i)
                {
                    hash ^= buffer[i];
                }

                if (hash != 0)
                {
                    throw new InvalidPacketException(this);
                }

                // set no crypt
                m_crypt = false;
            }

            // read header
            ReadHeader();
        }

        /// <summary>
        /// Overwrites m_size with the header value and leaves the position at 12, the start of the
        /// body.
        /// </summary>
        public void ReadHeader()
        {
            m_memoryStream.Position = 0;
                       
            m_size = m_reader.ReadUInt16();
            m_id = m_reader.ReadUInt16();
            m_hash = m_reader.ReadInt32();
            m_unique = m_reader.ReadInt32();

            m_memoryStream.Position = 12;
        }

        public bool ReadBoolean()
        {
            return m_reader.ReadBoolean();
        }

        public Byte ReadByte()
        {
            return m_reader.ReadByte();
        }

        public Byte[] ReadBytes(Int32 count)
        {
            return m_reader.ReadBytes(count);
        }

        public Char ReadChar()
        {
            return m_reader.ReadChar();
        }

        public Char[] ReadChars(Int32 count)
        {
            return m_reader.ReadChars(count);
        }

        public Decimal ReadDecimal()
        {
            return m_reader.ReadDecimal();
        }

        public Double ReadDouble()
        {
            return m_reader.ReadDouble();
        }

        public Int16 ReadInt16()
        {
            return m_reader.ReadInt16();
        }

        public Int32 ReadInt32()
        {
            return m_reader.ReadInt32();
        }

        public Int64 ReadInt64()
        {
            return m_reader.ReadInt64();
        }

        public SByte ReadSByte()
        {
            return m_reader.ReadSByte();
        }

        public float ReadFloat()
        {
            return m_reader.ReadSingle();
        }

        /// <summary>
        /// A UInt16 byte-length prefix, then UTF-8 bytes. SendPacket writes null as length 0, so
        /// null arrives as an empty string.
        /// </summary>
        public string ReadString()
        {
            UInt16 len = m_reader.ReadUInt16();
            if (len == 0)
            {
                return string.Empty;
            }
          
            return Encoding.UTF8.GetString(m_reader.ReadBytes(len));
        }

        public UInt16 ReadUInt16()
        {
            return m_reader.ReadUInt16();
        }

        public UInt32 ReadUInt32()
        {
            return m_reader.ReadUInt32();
        }

        public UInt64 ReadUInt64()
        {
            return m_reader.ReadUInt64();
        }

        /// <summary>
        /// Reads 16 bytes in the order Guid.ToByteArray produces, matching SendPacket.Write(Guid).
        /// </summary>
        public Guid ReadGuid()
        {
            byte[] Data = new byte[16];
            m_reader.Read(Data, 0, 16);
            return new Guid(Data);
        }

        /// <summary>
        /// Rebuilt from the Int64 tick count that SendPacket.Write(DateTime) writes.
        /// </summary>
        public DateTime ReadDateTime()
        {
            return new DateTime(m_reader.ReadInt64());
        }

        public Int32 Read(byte[] buffer, Int32 index, Int32 count)
        {
            return m_reader.Read(buffer, index, count);
        }

        /// <summary>
        /// The object reads its own fields from this packet.
        /// </summary>
        public void Read(IPacketSerialize packetSerialized)
        {
            packetSerialized.ReadFromPacket(this);
        }

        public void Read(ref bool value)
        {
            value = m_reader.ReadBoolean();
        }

        public void Read(ref Byte value)
        {
            value = m_reader.ReadByte();
        }

        public void Read(ref Byte[] value, Int32 count)
        {
            value = m_reader.ReadBytes(count);
        }

        public void Read(ref Char value)
        {
            value = m_reader.ReadChar();
        }

        public void Read(ref Char[] value, Int32 count)
        {
            value = m_reader.ReadChars(count);
        }

        public void Read(ref Decimal value)
        {
            value = m_reader.ReadDecimal();
        }

        public void Read(ref Double value)
        {
            value = m_reader.ReadDouble();
        }

        public void Read(ref Int16 value)
        {
            value = m_reader.ReadInt16();
        }

        public void Read(ref Int32 value)
        {
            value = m_reader.ReadInt32();
        }

        public void Read(ref Int64 value)
        {
            value = m_reader.ReadInt64();
        }

        public void Read(ref SByte value)
        {
            value = m_reader.ReadSByte();
        }

        public void Read(ref float value)
        {
            value = m_reader.ReadSingle();
        }

        /// <summary>
        /// Same layout as ReadString; a zero length also yields an empty string here.
        /// </summary>
        public void Read(ref string value)
        {
            UInt16 len = m_reader.ReadUInt16();
            value = Encoding.UTF8.GetString(m_reader.ReadBytes(len));
        }

        public void Read(ref UInt16 value)
        {
            value = m_reader.ReadUInt16();
        }

        public void Read(ref UInt32 value)
        {
            value = m_reader.ReadUInt32();
        }

        public void Read(ref UInt64 value)
        {
            value = m_reader.ReadUInt64();
        }

        /// <summary>
        /// A UInt16 count, then that many items, appended to the caller's list without clearing it.
        /// </summary>
        public void Read(List<Byte> value)
        {
            var count = m_reader.ReadUInt16();
            for (UInt16 i = 0; i < count; i++)
            {
                value.Add(m_reader.ReadByte());
            }
        }

        public void Read(List<UInt16> value)
        {
            var count = m_reader.ReadUInt16();
            for (UInt16 i = 0; i < count; i++)
            {
                value.Add(m_reader.ReadUInt16());
            }
        }

        public void Read(List<int> value)
        {
            var count = m_reader.ReadUInt16();
            for (UInt16 i = 0; i < count; i++)
            {
                value.Add(m_reader.ReadInt32());
            }
        }

        /// <summary>
        /// Bound to m_memoryStream and replaced whenever Resize swaps the stream.
        /// </summary>
        BinaryReader m_reader;
    }
}
