/*
 * Keeps a 16-bit signed value only as an encrypted 8-byte block: the setter widens and encrypts
 * it, and the getter decrypts a clone so the stored block never holds the plain value.
 */
using System;
using System.Text;

namespace VallaDor
{
	/// <summary>
	/// CryptTEA를 사용하여 Cheat Engine으로 수집당하지 않도록 바이트 값을 보관한다. 변수의 암호화는 SecureByte.m_cryptKey를 사용한다.
	/// </summary>
	public class SecureInt16
	{
        private byte[] m_buffer;

        public SecureInt16()
        {
            this.m_buffer = new byte[8];

            this.value = 0;
        }

        public static uint[] m_cryptKey = new uint[] { 0x00000000, 0x00000000, 0x00000000, 0x00000000 };

        public Int16 value
        {
            get
            {
                byte[] tempBuffer = (byte[])m_buffer.Clone();
                CryptTEA.DecryptSimple(tempBuffer, 0, 8, SecureByte.m_cryptKey);

                return BitConverter.ToInt16(tempBuffer, 0);
            }
            set
            {
                byte[] tempBuffer = BitConverter.GetBytes(value);
                byte[] result = new byte[8];
                // GetBytes gives 2 bytes here; the remaining 6 stay zero to fill the 8-byte block
                // CryptTEA works on.
                for (int i = 0; i < tempBuffer.Length; i++) result[i] = tempBuffer[i];

                CryptTEA.EncryptSimple(result, 0, 8, SecureByte.m_cryptKey);
                for (int i = 0; i < m_buffer.Length; i++) m_buffer[i] = result[i];
            }
        }
	}
}
