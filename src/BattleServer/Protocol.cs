/*
 * Battle server wire codes: protocol version 2, byte error results, and ushort message identifiers
 * from 1 to 15.
 */
using System;

namespace BattleServer
{
	internal enum BattleServerProtocolVersion
	{
		Version = 2,
	}
	
	internal enum NetErrorDefine : byte
	{
		/// <summary>
		/// Success is 0 and Unknown falls at 11 here, while the login server puts Unknown at 0xFF.
		/// </summary>
		Success,
		InvalidProtocolVersion,
		InvalidUserID,
		AlreadyConnect,
		InvalidCharacter,
		InvalidAdventure,
		NotEnoughCoin,
		NotEnoughBell,
		NotEnoughHeart,
		MaxLevel,
		AlreadyEnterRoom,
		Unknown,
	}
	
	public enum BattleServerProtocol : ushort
	{
		None = 0,
		Login = 1,
		Logout = 2,
		UserInfo = 3,
		EnterRoom = 4,
		EnterRoomOtherUser = 5,
		LeaveRoom = 6,
        /// <summary>
        /// The same message names appear in GameServerProtocol with other numbers, from 38 onward.
        /// </summary>
        GameLoading = 7,
        GameLoadingState = 8,
        GameStart = 9,
        GameResult = 10,
        BuildUnit = 11,
        DestroyUnit = 12,
        ChangeUnitState = 13,
        Damage = 14,
        Heal = 15,
	}
}
