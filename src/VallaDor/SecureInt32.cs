/*
 * Uses the same scheme as the 16-bit wrapper for a 32-bit signed value: writes are encrypted into
 * an 8-byte block, and reads decrypt a clone and take its first 4 bytes.
 */
using System;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다. 변수의 암호화는 SecureByte.m_cryptKey를 사용한다.
	/// </summary>
	public class SecureInt32
	{
        private byte[] m_buffer;

        public SecureInt32()
        {
            this.m_buffer = new byte[8];

            this.value = 0;
        }

        public Int32 value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, SecureByte.m_cryptKey);

                return BitConverter.ToInt32(tempBuffer, 0);
            }
            set
            {
                byte[] tempBuffer = BitConverter.GetBytes(value);
                byte[] result = new byte[8];
                // Only the low 4 bytes come from the value; bytes 4 to 7 are zero padding.
                for (int i = 0; i < tempBuffer.Length; i++) result[i] = tempBuffer[i];

                CryptTEA.EncryptSimple(result, 0, 8, SecureByte.m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
