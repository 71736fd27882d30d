/*
 * The Tiny Encryption Algorithm over whole 8-byte blocks, each block enciphered on its own with a
 * 128-bit key of four words. Packets and the Secure* wrappers pad what they protect to a multiple
 * of 8 bytes; a trailing partial block is left as it is.
 */
using System;

namespace VallaDor
{
    public static class CryptTEA
    {
        const UInt32 m_delta = 0x9E3779B9;
        const Int32 m_rounds = 32;

        public static void EncryptSimple(byte[] buffer, Int32 offset, Int32 length, UInt32[] key)
        {
            for (Int32 i = offset; i + 8 <= offset + length; i += 8)
            {
                UInt32 v0 = BitConverter.ToUInt32(buffer, i), v1 = BitConverter.ToUInt32(buffer, i + 4), sum = 0;
                for (Int32 round = 0; round < m_rounds; ++round)
                {
                    sum += m_delta;
                    v0 += ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
                    v1 += ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
                }
                Store(buffer, i, v0, v1);
            }
        }

        public static void DecryptSimple(byte[] buffer, Int32 offset, Int32 length, UInt32[] key)
        {
            for (Int32 i = offset; i + 8 <= offset + length; i += 8)
            {
                UInt32 v0 = BitConverter.ToUInt32(buffer, i), v1 = BitConverter.ToUInt32(buffer, i + 4), sum = unchecked(m_delta * m_rounds);
                for (Int32 round = 0; round < m_rounds; ++round)
                {
                    v1 -= ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
                    v0 -= ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
                    sum -= m_delta;
                }
                Store(buffer, i, v0, v1);
            }
        }

        static void Store(byte[] buffer, Int32 index, UInt32 v0, UInt32 v1)
        {
            BitConverter.TryWriteBytes(new Span<byte>(buffer, index, 4), v0);
            BitConverter.TryWriteBytes(new Span<byte>(buffer, index + 4, 4), v1);
        }
    }
}
