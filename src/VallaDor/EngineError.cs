/*
 * Byte result codes for the engine and for receipt checks; 0 means success and 0xFF unknown.
 */
namespace VallaDor
{
    public enum EngineErrorDefine : byte
	{
        Success,
		InvalidProtocolVersion,
		Unknown = 0xFF,
	}
    
    public enum VerifyReceiptErrorDefine : byte
	{
        Success,
        InvalidReceiveData,
        InvalidReceiptData,
        Unknown = 0xFF,
	}
}
