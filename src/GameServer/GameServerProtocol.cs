/*
 * Game server wire codes: protocol version 22, byte error results with Unknown at 0xFF, and ushort
 * message identifiers from 0 to 47. They cover login, heroes, items, dungeons, PvP, missions,
 * rankings and notices, and then room and battle messages.
 */
using System;

namespace GameServer
{
	internal enum GameServerProtocolVersion
	{
		Version = 22,
	}
	
	public enum NetErrorDefine : byte
	{
		Success,
		InvalidProtocolVersion,
		InvalidUserID,
		AlreadyConnect,
		BlockUser,
		InvalidAdventure,
		NotEnoughCoin,
		NotEnoughFood,
		NotEnoughHeart,
		NotEnoughItem,
		NotEnoughSkillPoint,
		MaxLevel,
		Unknown = 0xFF,
	}
	
	public enum GameServerProtocol : ushort
	{
		None = 0,
		Login = 1,
		Logout = 2,
		CheckAlive = 3,
		UserInfo = 4,
		Heros = 5,
		Items = 6,
		GameItems = 7,
		Dungeons = 8,
		PvP = 9,
		GambleBox = 10,
		Missions = 11,
		LoginComplete = 12,
		SetNickname = 13,
		HeroBuy = 14,
		ItemEquip = 15,
		SkillLevelUp = 16,
		HeroUpgrade = 17,
		HeroStarUpgrade = 18,
		GameStart = 19,
		GameResult = 20,
		PvPRecommendPlayer = 21,
		PvPStart = 22,
		PvPResult = 23,
		OpenGambleBox = 24,
		MissionAction = 25,
		MissionEnded = 26,
		TopRankList = 27,
		TotalTopRankList = 28,
		HeroChat = 29,
		FreeCharge = 30,
		Coupon = 31,
		RecommendInfo = 32,
		RecommendUser = 33,
		RecommendReward = 34,
		NoticeText = 35,
		AdminNotice = 36,
		FindHack = 37,
        /// <summary>
        /// These reuse BattleServerProtocol names with different values, so casting a value between
        /// the two enums gives a different message. EnterRoom 38 here, for example, is no named
        /// battle server value.
        /// </summary>
        EnterRoom = 38,
        EnterRoomOtherUser = 39,
        LeaveRoom = 40,
        GameLoading = 41,
        GameLoadingState = 42,
        BuildUnit = 43,
        DestroyUnit = 44,
        ChangeUnitState = 45,
        Damage = 46,
        Heal = 47,
	}
}
