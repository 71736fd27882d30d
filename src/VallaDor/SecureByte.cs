/*
 * Keeps a byte encrypted at rest in an 8-byte block, and holds the key that every Secure* wrapper
 * encrypts with.
 */
using System;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다.
	/// </summary>
	public class SecureByte
	{
        private byte[] m_buffer;

        public static uint[] m_cryptKey = new uint[] { 0x00000000, 0x00000000, 0x00000000, 0x00000000 };

        public SecureByte()
        {
            this.m_buffer = new byte[8];

            this.value = 0;
        }

        public byte value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, m_cryptKey);

                return tempBuffer[0];
            }
            set
            {
                byte[] result = new byte[8];
                result[0] = value;

                CryptTEA.EncryptSimple(result, 0, 8, m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
