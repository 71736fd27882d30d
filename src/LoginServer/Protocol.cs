/*
 * Login server codes: version 2, byte error results with Unknown at 0xFF, and one Login message
 * numbered 1.
 */
using System;

namespace LoginServer
{
	internal enum LoginServerProtocolVersion
	{
		Version = 2,
	}
	
	internal enum NetErrorDefine : byte
	{
        Success,
        InvalidProtocolVersion,
        InvalidUserID,
        AlreadyConnect,
        BlockUser,
		Unknown = 0xFF,
	}
	
	public enum LoginServerProtocol : ushort
	{
		None = 0,
		Login = 1,
	}
}
