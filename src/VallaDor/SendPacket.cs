/*
 * Builds an outgoing packet. Init leaves room for the 12-byte header, the Write overloads append
 * fields and grow the stream through ResizeIfNeed, and WriteHeaderWithEncrypt (used by
 * NetClient.Send) or WriteHeader then fills in the header. Encryption pads everything after the
 * size field to a multiple of 8, stores an XOR check in the hash field, and encrypts all of the
 * frame except the size. Instances are pooled through Create and Release, and uniques come from a
 * counter shared by every SendPacket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VallaDor
{
    public class SendPacket : Packet
    {
        /// <summary>
        /// Calls Init so a packet made with new also starts writing after the header.
        /// </summary>
        public SendPacket()
        {
            m_writer = new BinaryWriter(m_memoryStream);

            Init();
        }

        /// <summary>
        /// Shared pool, created on the first Create.
        /// </summary>
        public static MemoryPool<SendPacket> m_memoryPool = null;

        public static SendPacket Create()
        {
            if (m_memoryPool == null)
            {
                m_memoryPool = new MemoryPool<SendPacket>(64, 1024, 600000);
            }

            SendPacket packet = m_memoryPool.Alloc();
            packet.m_allocFromPool = true;
            packet.Init();

            return packet;
        }

        public void Release()
        {
            if (m_allocFromPool == false)
            {
                return;
            }

            m_allocFromPool = false;
            m_memoryPool.Free(this);
        }

        /// <summary>
        /// Resets only the hash, the position (to 12, past the header) and the crypt flag; id,
        /// unique and size keep their old values, so a reused pooled packet keeps its previous id
        /// until SetID.
        /// </summary>
        public override void Init()
        {
            lock (this)
            {
                m_hash = 0;

                // move position
                m_memoryStream.Position = 12;

                // no crypt
                m_crypt = false;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        
        /// <summary>
        /// Makes a new pooled packet with the same header values and a fresh unique, then copies
        /// the bytes from 0 up to the current position, including the old header. The copied header
        /// still holds the old unique until a header is written again, and a clone of an encrypted
        /// packet keeps m_crypt true.
        /// </summary>
        public SendPacket Clone()
        {
            SendPacket newPacket = Create();
            newPacket.m_id = m_id;
            newPacket.m_size = m_size;
            newPacket.m_hash = m_hash;
            newPacket.m_crypt = m_crypt;
            newPacket.GenerateUnique();
 
            newPacket.m_memoryStream.Position = 0;
            newPacket.Write(GetBuffer(), 0,GetBufferSize());

            return newPacket;
        }
        
        /// <summary>
        /// Interlocked makes the increment atomic across threads; the first unique handed out is 1.
        /// </summary>
        public void GenerateUnique()
        {
            m_unique = Interlocked.Increment(ref m_uniqueCounter);
        }

        public void SetUnique(Int32 unique)
        {
            m_unique = unique;
        }

        protected override bool Resize(Int32 newSize)
        {
            if (base.Resize(newSize) == true)
            {
                m_writer = new BinaryWriter(m_memoryStream);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Grows the stream so the next writeSize bytes fit, throwing TooBigPacketException past
        /// 65538 bytes. The target doubles the capacity beyond the first 2 bytes until it is large
        /// enough, capped at 65538. Example: capacity 1026, position 1020, writing 10 needs 1030,
        /// and (1026-2)*2+2 = 2050 suffices.
        /// </summary>
        void ResizeIfNeed(Int32 writeSize)
        {
            if (m_memoryStream.Position + writeSize <= m_memoryStream.Capacity)
            {
                return;
            }

            var needSize = (Int32)m_memoryStream.Position + writeSize - m_memoryStream.Capacity;
            var newSize = needSize + m_memoryStream.Capacity;
            if (newSize > 65538)
            {
                throw new TooBigPacketException(this, newSize);
            }

            var targetSize = (m_memoryStream.Capacity - 2) * 2 + 2;
            while (targetSize < newSize)
            {
                targetSize = (targetSize - 2) * 2 + 2;
                if (targetSize > 65538)
                {
                    targetSize = 65538;
                    break;
                }
            }

            Resize(targetSize);
        }

        const UInt16 cryptBlockSize = 8;

        /// <summary>
        /// Encrypts only while m_crypt is false, so later calls just point the event args at the
        /// first m_size bytes. Example: a body ending at position 17 gives 15, rounded to 16, plus
        /// 2, so m_size is 18. The header is written with hash 0 and the position moves to m_size,
        /// which extends the stream over the padding before the XOR is taken.
        /// </summary>
        public void WriteHeaderWithEncrypt()
        {
          
            lock (this)
            {
                if (m_crypt == false)
                {
                    Byte[] buffer = GetBuffer();
                    Int32 realSize = GetBufferSize() - 2;
                    if (realSize % cryptBlockSize != 0)
                    {
                        realSize = (((realSize / cryptBlockSize) + 1) * cryptBlockSize);
                    }
                    realSize += 2;

                    // write header into packet
                    m_size = (UInt16)realSize;
                    m_hash = 0;
                    m_memoryStream.Position = 0;
                   
                    m_writer.Write(m_size);
                    m_writer.Write(m_id);   
                    m_writer.Write(m_hash);
                    m_writer.Write(m_unique);
             
                    // memory stream position is to move to caculate crc
                    m_memoryStream.Position = m_size;

                    // calc crc
                    for (Int32 i = 0; i < realSize; ++i)
                    {
                        m_hash ^= buffer[i];
                    }
                    

                    // write crc again
                    m_memoryStream.Position = 4;
                    // The XOR was taken while the hash bytes were zero; storing it there makes the
                    // XOR of the whole frame 0, which ReadHeaderWithDecrypt checks after
                    // decrypting.
                    m_writer.Write(m_hash);

                    // move to end position
                    m_memoryStream.Position = m_size;

                    // crypt   
                    CryptTEA.EncryptSimple(buffer,
                        2, 
                        realSize - 2,
                        m_cryptKey);

                    // Marks the frame as encrypted so a later call does not encrypt it twice.
                    m_crypt = true;
                }
                // setbuffer only send to size
                m_asyncEventArgs.SetBuffer(0, m_size);
            }
        }

        /// <summary>
        /// Plain header: size is the current position with no padding, hash is written as it stands
        /// and nothing is encrypted. The position is restored to the end afterwards.
        /// </summary>
        public void WriteHeader()
        {
            lock (this)
            {
                // get final position
                var position = m_memoryStream.Position;

                m_size = (UInt16)position;

                // write size
                m_memoryStream.Position = 0;
               
                m_writer.Write(m_size);
                m_writer.Write(m_id);
                m_writer.Write(m_hash);
                m_writer.Write(m_unique);

                // return pos
                m_memoryStream.Position = position;

                m_asyncEventArgs.SetBuffer(0, (Int32)position);
            }
        }

        public void Write(Boolean value)
        {
            ResizeIfNeed(1);
            m_writer.Write(value);
        }

        public void Write(Byte value)
        {
            ResizeIfNeed(1);
            m_writer.Write(value);
        }

        public void Write(Byte[] value)
        {
            ResizeIfNeed(value.Length);
            m_writer.Write(value);
        }

        public void Write(Char value)
        {
            // Reserves the UTF-8 byte count, matching BinaryWriter's default UTF-8 encoding.
            ResizeIfNeed(Encoding.UTF8.GetByteCount(new Char[] { value }));
            m_writer.Write(value);
        }

        public void Write(Char[] value)
        {
            ResizeIfNeed(Encoding.UTF8.GetByteCount(value));
            m_writer.Write(value);
        }

        public void Write(Decimal value)
        {
            ResizeIfNeed(16);
            m_writer.Write(value);
        }

        public void Write(Double value)
        {
            ResizeIfNeed(8);
            m_writer.Write(value);
        }

        public void Write(float value)
        {
            ResizeIfNeed(4);
            m_writer.Write(value);
        }

        public void Write(Int32 value)
        {
            ResizeIfNeed(4);
            m_writer.Write(value);
        }

        public void Write(Int64 value)
        {
            ResizeIfNeed(8);
            m_writer.Write(value);
        }

        public void Write(SByte value)
        {
            ResizeIfNeed(1);
            m_writer.Write(value);
        }

        public void Write(Int16 value)
        {
            ResizeIfNeed(2);
            m_writer.Write(value);
        }

        /// <summary>
        /// Writes its own UInt16 length prefix and the UTF-8 bytes, not BinaryWriter's string
        /// format; null is written as length 0. ReceivePacket.ReadString reads this layout.
        /// </summary>
        public void Write(string value)
        {
            if (value == null)
            {
                ResizeIfNeed(2);
                m_writer.Write((UInt16)0);
                return;
            }

            var data = Encoding.UTF8.GetBytes(value);
            var length = (UInt16)data.Length;
            ResizeIfNeed(2 + data.Length);
            m_writer.Write(length);
            m_writer.Write(data);
        }

        public void Write(UInt32 value)
        {
            ResizeIfNeed(4);
            m_writer.Write(value);
        }

        public void Write(UInt64 value)
        {
            ResizeIfNeed(8);
            m_writer.Write(value);
        }

        public void Write(UInt16 value)
        {
            ResizeIfNeed(2);
            m_writer.Write(value);
        }

        public void Write(Guid value)
        {
            ResizeIfNeed(16);
            var data = value.ToByteArray();
            m_writer.Write(data, 0, 16);
        }

        /// <summary>
        /// Stored as an Int64 tick count, which ReceivePacket.ReadDateTime turns back into a
        /// DateTime.
        /// </summary>
        public void Write(DateTime value)
        {
            ResizeIfNeed(8);
            m_writer.Write(value.Ticks);
        }

        public void Write(byte[] buffer, int index, int count)
        {
            ResizeIfNeed(count);
            m_writer.Write(buffer, index, count);
        }

        public void Write(IPacketSerialize packetSerialized)
        {
            packetSerialized.WriteToPacket(this);
        }

        /// <summary>
        /// A UInt16 count, then the items; the whole size is reserved before writing.
        /// </summary>
        public void Write(List<Byte> value)
        {
            ResizeIfNeed(2 + value.Count * 1);
            m_writer.Write((UInt16)value.Count);
            foreach (var valueOne in value)
            {
                m_writer.Write(valueOne);
            }
        }

        public void Write(List<UInt16> value)
        {
            ResizeIfNeed(2 + value.Count * 2);
            m_writer.Write((UInt16)value.Count);
            foreach (var valueOne in value)
            {
                m_writer.Write(valueOne);
            }
        }

        public void Write(List<int> value)
        {
            ResizeIfNeed(2 + value.Count * 4);
            m_writer.Write((UInt16)value.Count);
            foreach (var valueOne in value)
            {
                m_writer.Write(valueOne);
            }
        }


        BinaryWriter m_writer;
        /// <summary>
        /// Shared by every SendPacket and only changed through Interlocked in GenerateUnique.
        /// </summary>
        static Int32 m_uniqueCounter;

    }
}
