/*
 * Keeps an unsigned 16-bit value encrypted at rest; reads decrypt a copy of the 8-byte block and
 * convert its first 2 bytes, and writes pad the value to 8 bytes and encrypt it.
 */
using System;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다. 변수의 암호화는 SecureByte.m_cryptKey를 사용한다.
	/// </summary>
	public class SecureUInt16
	{
        private byte[] m_buffer;

        public SecureUInt16()
        {
            this.m_buffer = new byte[8];

            // Stored through the setter so the initial zero is already encrypted.
            this.value = 0;
        }

        public UInt16 value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, SecureByte.m_cryptKey);

                return BitConverter.ToUInt16(tempBuffer, 0);
            }
            set
            {
                byte[] tempBuffer = BitConverter.GetBytes(value);
                byte[] result = new byte[8];
                for (int i = 0; i < tempBuffer.Length; i++) result[i] = tempBuffer[i];

                CryptTEA.EncryptSimple(result, 0, 8, SecureByte.m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
