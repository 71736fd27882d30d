/*
 * System message codes sit near the top of ushort: None is 65535 − 5535 = 60000 and Auth is 60001.
 */
using System;

namespace VallaDor
{
	internal enum SystemProtocolVersion
	{
		Version = 103,
	}
	
	public enum SystemProtocol : ushort
	{
		None = ushort.MaxValue - 5535,
		Auth = ushort.MaxValue - 5534,
	}
}
