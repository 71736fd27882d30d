/*
 * Keeps an unsigned 32-bit value encrypted at rest under the key shared with SecureByte; the
 * getter decrypts a cloned block, so reading never exposes or alters the stored bytes.
 */
using System;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다. 변수의 암호화는 SecureByte.m_cryptKey를 사용한다.
	/// </summary>
	public class SecureUInt32
	{
        private byte[] m_buffer;

        public SecureUInt32()
        {
            this.m_buffer = new byte[8];

            this.value = 0;
        }

        public UInt32 value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, SecureByte.m_cryptKey);

                return BitConverter.ToUInt32(tempBuffer, 0);
            }
            set
            {
                byte[] tempBuffer = BitConverter.GetBytes(value);
                byte[] result = new byte[8];
                // Copies the 4 value bytes into a zeroed 8-byte block, the size CryptTEA encrypts
                // here.
                for (int i = 0; i < tempBuffer.Length; i++) result[i] = tempBuffer[i];

                CryptTEA.EncryptSimple(result, 0, 8, SecureByte.m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
