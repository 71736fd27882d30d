/*
 * Base for packets: it wraps a MemoryStream whose array is also attached to a
 * SocketAsyncEventArgs, so a packet can be handed to asynchronous socket calls without copying.
 * Header values are kept as properties that subclasses read from or write to a 12-byte header of
 * size, id, hash and unique. Subclasses add a reader or writer bound to the stream and must
 * rebuild it when Resize replaces the stream. The exception types carry the packet they concern.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace VallaDor
{
    public abstract class Packet : IDisposable
    {
        public Packet()
        {
            m_memoryStream = new MemoryStream(m_defaultBufferSize);

            m_asyncEventArgs = new SocketAsyncEventArgs();
            m_asyncEventArgs.UserToken = this;
            // The event args share the stream's array, so whenever the array is replaced, as in
            // Resize, it has to be set again.
            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, m_defaultBufferSize);

            m_size = 0;
            m_id = 0;
            m_unique = 0;
            m_hash = 0;
            m_crypt = false;
        }

        public Packet(Int32 size)
        {
            m_memoryStream = new MemoryStream(size);

            m_asyncEventArgs = new SocketAsyncEventArgs();
            m_asyncEventArgs.UserToken = this;
            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, size);

            m_size = 0;
            m_id = 0;
            m_unique = 0;
            m_hash = 0;
            m_crypt = false;
        }

        public const Int32 m_defaultBufferSize = 1024 + 2;

        /// <summary>
        /// Static key shared by every packet and passed to CryptTEA by both subclasses.
        /// </summary>
        public static UInt32[] m_cryptKey = new UInt32[] { 0u, 0u, 0u, 0u };

        public UInt16           m_size { get; protected set; }
        public UInt16           m_id { get; protected set; }
        public Int32            m_hash { get; protected set; }
        public Int32            m_unique { get; protected set; }
        public bool             m_crypt { get; protected set; }

        public SocketAsyncEventArgs
                                m_asyncEventArgs { get; protected set; }
        protected MemoryStream  m_memoryStream;

        /// <summary>
        /// Uses the same lock as GetBufferSize. It moves the position to 0 but does not clear old
        /// bytes or the stream length.
        /// </summary>
        public virtual void Init()
        {
            lock (this)
            {
                m_size = 0;
                m_id = 0;
                m_unique = 0;
                m_hash = 0;
                m_crypt = false;             
                m_memoryStream.Position = 0;
            }
        }
        
        public virtual void Dispose()
        {
            m_asyncEventArgs.Dispose();
            m_memoryStream.Dispose();
        }

        /// <summary>
        /// Only grows: it returns false when newSize already fits. WriteTo copies the written
        /// contents, the position is carried over, and the event args are pointed at the new array.
        /// </summary>
        protected virtual bool Resize(Int32 newSize)
        {
            if (newSize <= m_memoryStream.Capacity)
            {
                return false;
            }

            MemoryStream memoryStream = new MemoryStream(newSize);
            m_memoryStream.WriteTo(memoryStream);
            memoryStream.Position = m_memoryStream.Position;
            m_memoryStream = memoryStream;

            m_asyncEventArgs.SetBuffer(m_memoryStream.GetBuffer(), 0, newSize);

            return true;
        }

        /// <summary>
        /// A header is valid only if its size is nonzero and fits the stream's capacity.
        /// </summary>
        bool IsValidHeader()
        {
            if (m_size == 0 || m_size > m_memoryStream.Capacity)
            {
                return false;
            }

            return true;
        }

        public void SetID(UInt16 id)
        {
            m_id = id;
        }

        public UInt16 GetID()
        {
            return m_id;
        }

        public Byte[] GetBuffer()
        {
            return m_memoryStream.GetBuffer();
        }

        /// <summary>
        /// Returns the position, not the length, so for a send packet it is the number of bytes
        /// written so far.
        /// </summary>
        public Int32 GetBufferSize()
        {
            lock (this)
            {
                return (Int32)m_memoryStream.Position;
            }
        }

        /// <summary>
        /// Detaches the previous handler first, so at most one Completed handler set through this
        /// method is attached.
        /// </summary>
        public void SetEventHandler(EventHandler<SocketAsyncEventArgs> eventHandler)
        {
            if (m_eventHandler != null)
            {
                m_asyncEventArgs.Completed -= m_eventHandler;
            }

            m_eventHandler = eventHandler;
            m_asyncEventArgs.Completed += m_eventHandler;
        }

        public EventHandler<SocketAsyncEventArgs> m_eventHandler;

        /// <summary>
        /// True while a pooled instance is checked out; Release clears it so a second Release does
        /// nothing.
        /// </summary>
        public bool m_allocFromPool;
    }

    public class PacketBufferOverflowException : Exception
    {
        public PacketBufferOverflowException(Packet p_packet)
        {
            m_packet = p_packet;
        }

        public Packet m_packet;
    }

    public class InvalidPacketException : Exception
    {
        public InvalidPacketException(Packet p_packet)
        {
            m_packet = p_packet;
        }

        public Packet m_packet;
    }

    /// <summary>
    /// Carries the size that was requested, which exceeded the limit.
    /// </summary>
    public class TooBigPacketException : Exception
    {
        public TooBigPacketException(Packet p_packet, Int32 size)
        {
            m_packet = p_packet;
            m_size = size;
        }

        public Packet m_packet;
        public Int32 m_size;
    }
}
