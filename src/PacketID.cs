/*
 * The game server's message ids under the names the client uses; each is the matching
 * GameServerProtocol value.
 */
using GameServer;

/// <summary>
/// Gives each server message a ushort constant under the client's name, so the ids can be used as
/// switch case labels. Each value is taken from GameServerProtocol at compile time. A protocol
/// value that does not fit in a ushort would be a compile error. Code built against these constants
/// keeps the old values until it is rebuilt.
/// </summary>
public static class PacketID
{
    /// <summary>
    /// Session messages: login, logout and the keep-alive check.
    /// </summary>
    public const ushort USER_LOGIN = (ushort)GameServerProtocol.Login;
    public const ushort USER_LOGOUT = (ushort)GameServerProtocol.Logout;
    public const ushort USER_CHECKALIVE = (ushort)GameServerProtocol.CheckAlive;
    public const ushort USER_INFO = (ushort)GameServerProtocol.UserInfo;
    /// <summary>
    /// Messages named after the account's data lists: heroes, items, game items, dungeons, PvP,
    /// gamble boxes and missions.
    /// </summary>
    public const ushort HEROS = (ushort)GameServerProtocol.Heros;
    public const ushort ITEMS = (ushort)GameServerProtocol.Items;
    public const ushort GAME_ITEMS = (ushort)GameServerProtocol.GameItems;
    public const ushort DUNGEONS = (ushort)GameServerProtocol.Dungeons;
    public const ushort PVP = (ushort)GameServerProtocol.PvP;
    public const ushort GAMBLE_BOX = (ushort)GameServerProtocol.GambleBox;
    public const ushort MISSIONS = (ushort)GameServerProtocol.Missions;
    public const ushort LOGIN_COMPLETE = (ushort)GameServerProtocol.LoginComplete;
    public const ushort SET_NICKNAME = (ushort)GameServerProtocol.SetNickname;
    public const ushort HERO_BUY = (ushort)GameServerProtocol.HeroBuy;
    /// <summary>
    /// Several client names differ from the protocol names: HERO_ITEM_EQUIP is ItemEquip,
    /// MISSION_END is MissionEnded, TOP_RANK is TopRankList and RECOMMEND_PLAYER_REWARD is
    /// RecommendReward, so search by the protocol name when tracing one.
    /// </summary>
    public const ushort HERO_ITEM_EQUIP = (ushort)GameServerProtocol.ItemEquip;
    public const ushort HERO_SKILL_LEVEL_UP = (ushort)GameServerProtocol.SkillLevelUp;
    public const ushort HERO_UPGRADE = (ushort)GameServerProtocol.HeroUpgrade;
    public const ushort HERO_STAR_UPGRADE = (ushort)GameServerProtocol.HeroStarUpgrade;
    public const ushort GAME_START = (ushort)GameServerProtocol.GameStart;
    public const ushort GAME_RESULT = (ushort)GameServerProtocol.GameResult;
    public const ushort PVP_RECOMMEND_PLAYER = (ushort)GameServerProtocol.PvPRecommendPlayer;
    public const ushort PVP_START = (ushort)GameServerProtocol.PvPStart;
    public const ushort PVP_RESULT = (ushort)GameServerProtocol.PvPResult;
    public const ushort OPEN_GAMBLE_BOX = (ushort)GameServerProtocol.OpenGambleBox;
    public const ushort MISSION_ACTION = (ushort)GameServerProtocol.MissionAction;
    public const ushort MISSION_END = (ushort)GameServerProtocol.MissionEnded;
    public const ushort TOP_RANK = (ushort)GameServerProtocol.TopRankList;
    public const ushort TOTAL_TOP_RANK = (ushort)GameServerProtocol.TotalTopRankList;
    public const ushort HERO_CHAT = (ushort)GameServerProtocol.HeroChat;
    public const ushort FREE_CHARGE = (ushort)GameServerProtocol.FreeCharge;
    public const ushort COUPON = (ushort)GameServerProtocol.Coupon;
    /// <summary>
    /// Three recommendation messages: the info, the user and the reward.
    /// </summary>
    public const ushort RECOMMEND_INFO = (ushort)GameServerProtocol.RecommendInfo;
    public const ushort RECOMMEND_USER = (ushort)GameServerProtocol.RecommendUser;
    public const ushort RECOMMEND_PLAYER_REWARD = (ushort)GameServerProtocol.RecommendReward;
    public const ushort NOTICETEXT = (ushort)GameServerProtocol.NoticeText;
    public const ushort ADMINNOTICE = (ushort)GameServerProtocol.AdminNotice;
    public const ushort FINDHACK = (ushort)GameServerProtocol.FindHack;
    /// <summary>
    /// Room and in-battle messages from here on: entering and leaving, loading state, and unit
    /// build, destroy, state change, damage and heal.
    /// </summary>
    public const ushort ENTER_ROOM = (ushort)GameServerProtocol.EnterRoom;
    public const ushort LEAVE_ROOM = (ushort)GameServerProtocol.LeaveRoom;
    public const ushort GAME_LOADING_STATE = (ushort)GameServerProtocol.GameLoadingState;
    public const ushort BUILD_UNIT = (ushort)GameServerProtocol.BuildUnit;
    public const ushort DESTROY_UNIT = (ushort)GameServerProtocol.DestroyUnit;
    public const ushort CHANGE_UNIT_STATE = (ushort)GameServerProtocol.ChangeUnitState;
    public const ushort DAMAGE = (ushort)GameServerProtocol.Damage;
    public const ushort HEAL = (ushort)GameServerProtocol.Heal;
}
