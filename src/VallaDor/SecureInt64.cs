/*
 * Holds a 64-bit signed value encrypted with CryptTEA: each write encrypts its 8 bytes into the
 * buffer, and each read decrypts a clone so the buffer stays encrypted.
 */
using System;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다. 변수의 암호화는 SecureByte.m_cryptKey를 사용한다.
	/// </summary>
	public class SecureInt64
	{
        private byte[] m_buffer;

        public SecureInt64()
        {
            this.m_buffer = new byte[8];

            this.value = 0;
        }

        public Int64 value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, SecureByte.m_cryptKey);

                return BitConverter.ToInt64(tempBuffer, 0);
            }
            set
            {
                byte[] tempBuffer = BitConverter.GetBytes(value);
                byte[] result = new byte[8];
                // An Int64 fills all 8 bytes, so unlike the narrower wrappers no padding is left
                // in the block.
                for (int i = 0; i < tempBuffer.Length; i++) result[i] = tempBuffer[i];

                CryptTEA.EncryptSimple(result, 0, 8, SecureByte.m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
