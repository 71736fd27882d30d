/*
 * Keeps the game-server session: request methods write fields into a SendPacket in a fixed order
 * and send them, and handlers registered by packet ID in the constructor read replies back into
 * the shared player, hero, item, dungeon, mission and PvP state. Login runs as a chain: activation
 * sends RequestLogin, a successful OnLogin asks for user info, the data packets fill ServerData
 * tables and player-owned collections, and OnLoginComplete moves m_state to COMPLETE. Requests
 * either go out directly through Send, optionally with a one-shot callback, or through the
 * RequestAsync coroutine, which reconnects when inactive, waits for the reply and offers retries.
 * OnUpdate must be called regularly, because it advances every coroutine and sends a keep-alive
 * every 15 seconds once logged in. The m_state value is written by the handlers and polled by the
 * coroutines, so it is the main state the two sides share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using VallaDor;
using GameServer;
using UnityEngine;

public class GameNetClient : NetClient
{
    /// <summary>
    /// Connection progress: Connect sets CONNECTING, RequestLogin sets GETINFO, and OnLoginComplete
    /// sets COMPLETE. A failed login, or a drop while still connecting or logging in, gives ERROR.
    /// ConnectAllAsync polls for COMPLETE or ERROR to decide when to stop waiting.
    /// </summary>
    public enum State
    {
        ERROR = -1,
        WAIT,
        CONNECTING,
        GETINFO,
        COMPLETE
    }

    /// <summary>
    /// Options for one RequestAsync call. It is passed by value, so the retry counter lives in the
    /// copy that RequestAsync hands to its own retry call.
    /// </summary>
    public struct RequestInfo
    {
        public ProcessPacketFunction m_responseFunction;
        public bool m_showMessageAtFail;
        public bool m_showLoading;
        /// <summary>
        /// Number of retries taken so far in one RequestAsync chain. After ten retries the next
        /// failure shuts the game down instead of asking again.
        /// </summary>
        public int m_reconnectCount;

        /// <summary>
        /// Both flags default to true, so a plain RequestInfo(callback) shows the loading indicator
        /// during a reconnect and offers a retry on failure.
        /// </summary>
        public RequestInfo(ProcessPacketFunction responseFunction, bool showMessageAtFail = true, bool showLoading = true)
        {
            m_responseFunction = responseFunction;
            m_showMessageAtFail = showMessageAtFail;
            m_showLoading = showLoading;
            m_reconnectCount = 0;
        }
    }

    public State m_state { get; protected set; }

    public PlayerInfo m_playerInfo { get; protected set; }
    public BattleServer.Room m_room { get; protected set; }
    public Friends m_friends { get; protected set; }
    public GameServer.Characters m_characters { get; protected set; }
    public Heros m_heros { get; protected set; }
    public Items m_items { get; protected set; }
    public Dungeons m_dungeons { get; protected set; }
    /// <summary>
    /// RequestGameStart resets this and OnGameStart fills its item list and coin. OnGameResult then
    /// overwrites it with the server's outcome.
    /// </summary>
    public DungeonResultInfo m_dungeonResultInfo;
    public DungeonInfo m_selectedDungeonInfo { get; protected set; }
    public HeroInfo m_selectedHeroInfo { get; protected set; }
    public PvPInfo m_pvpInfo { get; protected set; }
    public Missions m_missions { get; protected set; }
    public RecommendInfo m_recommendInfo { get; protected set; }
    public GambleBoxInfo m_gambleBoxInfo { get; protected set; }
    /// <summary>
    /// OnGameStart sets this to Dungeon and OnPvPStart sets it to PvPOffence, each just before
    /// changing to the game scene.
    /// </summary>
    public GameManager.GameType m_currentGameType;

    /// <summary>
    /// Starts at construction time, so the first keep-alive goes out as soon as the state is
    /// COMPLETE if 15 seconds have already passed since then.
    /// </summary>
    private DateTime m_lastSendCheckAlive = DateTime.Now;
    /// <summary>
    /// Stays false until the first OnLoginComplete. RequestUserInfo sends its negation, so the
    /// first request carries true and later ones carry false.
    /// </summary>
    private bool m_receivedTotalUserInfo = false;

    /// <summary>
    /// Runs the request and reconnect coroutines. It advances only inside OnUpdate, so every wait
    /// and retry here moves forward only while OnUpdate keeps being called.
    /// </summary>
    private Coroutines m_coroutines;

    /// <summary>
    /// Set by ConnectAllAsync and cleared only after RequestAsync's reconnect block. While it is
    /// true, every new RequestAsync is dropped with an error log.
    /// </summary>
    private bool m_isTryAsyncConnect = false;
    /// <summary>
    /// Reset at the start of each RequestAsync and set by SendAndWaitForResponse once the reply has
    /// arrived. Because the field is shared, concurrent requests can overwrite each other's result.
    /// </summary>
    public bool m_isReceiveResponse = false;
    /// <summary>
    /// Turned off when a hack is reported or detected. After that, RequestAsync and ConnectAllAsync
    /// return at once, so the forced disconnect does not trigger a reconnect.
    /// </summary>
    private bool m_possibleReconnect = true;

    /// <summary>
    /// Every collection is created up front, so the properties are non-null before any server data
    /// arrives. Only the packet IDs registered below are routed to handlers by the base class.
    /// </summary>
    public GameNetClient()
    {
        m_state = State.WAIT;
        m_coroutines = new Coroutines();
        m_playerInfo = new PlayerInfo();
        m_room = new BattleServer.Room();
        m_friends = new Friends();
        m_characters = new GameServer.Characters();
        m_heros = new Heros();
        m_items = new Items();
        m_dungeons = new Dungeons();
        m_pvpInfo = new PvPInfo();
        m_gambleBoxInfo = new GambleBoxInfo();
        m_missions = new Missions();
        m_recommendInfo = new RecommendInfo();
        m_dungeonResultInfo = new DungeonResultInfo();
        RegisterPacketProcessFunction(PacketID.USER_LOGIN, OnLogin);
        RegisterPacketProcessFunction(PacketID.USER_LOGOUT, OnLogout);
        RegisterPacketProcessFunction(PacketID.USER_CHECKALIVE, OnCheckAlive);
        RegisterPacketProcessFunction(PacketID.USER_INFO, OnUserInfo);
        RegisterPacketProcessFunction(PacketID.LOGIN_COMPLETE, OnLoginComplete);
        RegisterPacketProcessFunction(PacketID.HEROS, OnHeros);
        RegisterPacketProcessFunction(PacketID.ITEMS, OnItems);
        RegisterPacketProcessFunction(PacketID.GAME_ITEMS, OnGameItems);
        RegisterPacketProcessFunction(PacketID.DUNGEONS, OnDungeons);
        RegisterPacketProcessFunction(PacketID.PVP, OnPvP);
        RegisterPacketProcessFunction(PacketID.GAMBLE_BOX, OnGambleBox);
        RegisterPacketProcessFunction(PacketID.MISSIONS, OnMissions);
        RegisterPacketProcessFunction(PacketID.GAME_START, OnGameStart);
        RegisterPacketProcessFunction(PacketID.GAME_RESULT, OnGameResult);
        RegisterPacketProcessFunction(PacketID.PVP_START, OnPvPStart);
        RegisterPacketProcessFunction(PacketID.PVP_RESULT, OnPvPResult);
        RegisterPacketProcessFunction(PacketID.MISSION_ACTION, OnMissionAction);
        RegisterPacketProcessFunction(PacketID.NOTICETEXT, OnNoticeText);
        RegisterPacketProcessFunction(PacketID.ADMINNOTICE, OnAdminNotice);
    }

	/// <summary>
	/// Written as hero ID, game point, then chat text. It goes through RequestAsync, so it can
	/// reconnect and retry.
	/// </summary>
	public void RequestHeroChat(RequestInfo requestInfo, ushort heroID, uint gamePoint, string chat)
	{		
		SendPacket sendPacket = SendPacket.Create();
		
		sendPacket.SetID(PacketID.HERO_CHAT);
		sendPacket.Write(heroID);
        sendPacket.Write(gamePoint);
		sendPacket.Write(chat);
        
        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }
    
    /// <summary>
    /// Sent directly with no reconnect, retry or reply tracking. If the client is not connected,
    /// nothing further happens here.
    /// </summary>
    public void RequestAdminNotice(string text)
	{		
		SendPacket sendPacket = SendPacket.Create();
		
		sendPacket.SetID(PacketID.ADMINNOTICE);
		sendPacket.Write(text);
        
        Send(sendPacket);
    }

    /// <summary>
    /// The packet holds a single string, which is shown as a regular notice.
    /// </summary>
    private void OnNoticeText(ReceivePacket receivePacket)
    {
        var text = receivePacket.ReadString();
        MsgManager.Instance.ShowNotice(text);
    }

    private void OnAdminNotice(ReceivePacket receivePacket)
    {
        var text = receivePacket.ReadString();
        MsgManager.Instance.ShowAdminNotice(text);
    }

    public void RequestCoupon(RequestInfo requestInfo, string coupon)
    {
        // Upper-cased before sending, so "abc1" and "ABC1" go out identically. A null coupon
        // throws here.
        coupon = coupon.ToUpper();

        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.COUPON);
        sendPacket.Write(coupon);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    public void RequestFreeCharge(RequestInfo requestInfo)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.FREE_CHARGE);
        
        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    /// <summary>
    /// The gamble type is narrowed to a byte. Any reply goes to receiveFunc rather than through the
    /// retry flow.
    /// </summary>
    public void RequestOpenGambleBox(GambleBoxInfo.Type gambleType, byte countType, ProcessPacketFunction receiveFunc = null)
    {
        var sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.OPEN_GAMBLE_BOX);
        sendPacket.Write((byte)gambleType);
        sendPacket.Write(countType);

        Send(sendPacket, receiveFunc);
    }

    /// <summary>
    /// Sent directly during loading. Other players' progress comes back through OnGameLoadingState.
    /// </summary>
    public void RequestGameLoadingState(byte loadingPercent)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.GAME_LOADING_STATE);
        sendPacket.Write(loadingPercent);

        Send(sendPacket);
    }

    /// <summary>
    /// Returns false without sending when no dungeon was chosen with SetSelectDungeon. A true
    /// result only means the request coroutine was started, not that the server accepted it.
    /// </summary>
    public bool RequestGameStart(RequestInfo requestInfo)
    {
        if (m_selectedDungeonInfo == null)
        {
            return false;
        }

        // The result info is cleared before the request, so OnGameStart and OnGameResult write
        // into a fresh record.
        m_dungeonResultInfo.Init();

        
        SendPacket sendPacket = SendPacket.Create();
		
        sendPacket.SetID(PacketID.GAME_START);
        sendPacket.Write(m_selectedDungeonInfo.m_dungeonData.m_id);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));

        return true;
    }

    /// <summary>
    /// The fields are written in a fixed order that the server must read in the same order. Adding
    /// or reordering a parameter changes the wire layout.
    /// </summary>
    public void RequestGameResult(RequestInfo requestInfo, ushort heroID, uint gamePoint, uint minionCount, uint totalAttackDamage, uint kiting,
        byte heroLevel, int playSeconds, byte killLizardElder, byte killAncientGolem, byte killDragon)
    {
        
        SendPacket sendPacket = SendPacket.Create();
		
        sendPacket.SetID(PacketID.GAME_RESULT);
        sendPacket.Write(heroID);
        sendPacket.Write(gamePoint);
        sendPacket.Write(minionCount);
        sendPacket.Write(totalAttackDamage);
        sendPacket.Write(kiting);
        sendPacket.Write(heroLevel);
        sendPacket.Write(playSeconds);
        sendPacket.Write(killLizardElder);
        sendPacket.Write(killAncientGolem);
        sendPacket.Write(killDragon);
        // Appends hash codes of the local game-item and hero data tables, the same pair the
        // keep-alive sends.
        sendPacket.Write(ServerData.Instance.m_gameItemsData.GetHashCode());
        sendPacket.Write(ServerData.Instance.m_herosData.GetHashCode());

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));

        // Analytics events are recorded as soon as the request is queued, whether or not the
        // server accepts the result.
        IgaworksUnityPluginAOS.Adbrix.retention("gameResult");
        IgaworksUnityPluginAOS.Adbrix.retention(string.Format("playHero {0}", ServerData.Instance.m_herosData.GetData(heroID).m_name));
    }


    /// <summary>
    /// Asks for the top ranking of a single hero; RequestTotalTopRankList below sends no payload.
    /// </summary>
    public void RequestTopRankList(RequestInfo requestInfo, ushort heroID)
    {
        
        SendPacket sendPacket = SendPacket.Create();
		
        sendPacket.SetID(PacketID.TOP_RANK);
        sendPacket.Write(heroID);
        
        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    public void RequestTotalTopRankList(RequestInfo requestInfo)
    {
        
        SendPacket sendPacket = SendPacket.Create();
		
        sendPacket.SetID(PacketID.TOTAL_TOP_RANK);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    /// <summary>
    /// Layout is unit type as a byte, the position as three floats, then a direction byte. All unit
    /// requests here are sent directly and never retried.
    /// </summary>
    public void RequestBuildUnit(CharacterData.Type type, Vector3 pos, byte direction)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.BUILD_UNIT);
        sendPacket.Write((byte)type);
        sendPacket.Write(pos.x);
        sendPacket.Write(pos.y);
        sendPacket.Write(pos.z);
        sendPacket.Write(direction);

        Send(sendPacket);
    }

    public void RequestDestroyUnit(int unitID)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.DESTROY_UNIT);
        sendPacket.Write(unitID);

        Send(sendPacket);
    }

    /// <summary>
    /// Same position layout as RequestBuildUnit, preceded by the unit ID and a state byte.
    /// </summary>
    public void RequestChangeUnitState(int unitID, byte state, Vector3 pos, byte direction)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.CHANGE_UNIT_STATE);
        sendPacket.Write(unitID);
        sendPacket.Write(state);
        sendPacket.Write(pos.x);
        sendPacket.Write(pos.y);
        sendPacket.Write(pos.z);
        sendPacket.Write(direction);

        Send(sendPacket);
    }

    /// <summary>
    /// Sends the damage dealt together with the resulting hp, so the receiver gets the absolute
    /// value and not just the change.
    /// </summary>
    public void RequestDamage(int unitID, float damage, float hp, bool push, byte effectDirection)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.DAMAGE);
        sendPacket.Write(unitID);
        sendPacket.Write(damage);
        sendPacket.Write(hp);
        sendPacket.Write(push);
        sendPacket.Write(effectDirection);

        Send(sendPacket);
    }

    /// <summary>
    /// Like RequestDamage, without the push flag or effect direction.
    /// </summary>
    public void RequestHeal(int unitID, float heal, float hp)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HEAL);
        sendPacket.Write(unitID);
        sendPacket.Write(heal);
        sendPacket.Write(hp);

        Send(sendPacket);
    }
    
    /// <summary>
    /// Only Success switches to the game-loading scene; any other code is just logged.
    /// </summary>
    private void OnGameLoading(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnGameLoading " + errorCode);
        switch (errorCode)
		{
		    case NetErrorDefine.Success:
		        SceneManager.Instance.ChangeScene(SceneManager.SceneType.GameLoading, SceneManager.LobbyType.Main);
		        break;
		}
    }

    /// <summary>
    /// Reads a user index and a percent byte, then records them on the room for that user.
    /// </summary>
    private void OnGameLoadingState(ReceivePacket receivePacket)
    {
        int userIndex = receivePacket.ReadInt32();
        var loadingPercent = receivePacket.ReadByte();
        
        m_room.SetLoadingPercent(userIndex, loadingPercent);
        Debug.Log("OnGameLoadingState");
    }

    /// <summary>
    /// The result is read in this order: food, item list, then coin. A non-success code reads
    /// nothing more and keeps the current scene.
    /// </summary>
    private void OnGameStart(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnGameStart " + errorCode);
        switch (errorCode)
		{
		    case NetErrorDefine.Success:
                var food = receivePacket.ReadUInt32();
                // Cleared before reading so items from an earlier run do not remain in the list.
                m_dungeonResultInfo.m_itemList.Clear();
                receivePacket.Read(m_dungeonResultInfo.m_itemList);
                m_dungeonResultInfo.m_coin = receivePacket.ReadInt64();
                m_playerInfo.SetFood(food);
                // The game type is set before the scene change so the game scene sees Dungeon.
                m_currentGameType = GameManager.GameType.Dungeon;
                SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
            break;
        }
    }

    /// <summary>
    /// The whole result record is read first. A clear level above zero counts as a win and anything
    /// else as a loss. For example, a clear level of 2 sets that dungeon's clear level to 2, adds
    /// exp, coin and items, opens the next dungeon and shows the win screen.
    /// </summary>
    private void OnGameResult(ReceivePacket receivePacket)
    {
        receivePacket.Read(m_dungeonResultInfo);

        if (m_dungeonResultInfo.m_clearLevel > 0)
        {
            DungeonInfo dungeonInfo = m_dungeons.GetInfo(m_dungeonResultInfo.m_dungeonID);
            dungeonInfo.SetClearLevel(m_dungeonResultInfo.m_clearLevel);

            m_playerInfo.IncreaseExp(m_dungeonResultInfo.m_exp);
            m_playerInfo.IncreaseCoin(m_dungeonResultInfo.m_coin);
            m_items.Insert(m_dungeonResultInfo.m_itemList);

            m_dungeons.OpenNextDungeon(m_dungeonResultInfo.m_dungeonID);
            
            UIGameMain.Instance.ShowWin();
        }
        else
        {
            UIGameMain.Instance.ShowLose();
        }
    }

    /// <summary>
    /// Reads team, unit type, position, direction and unit ID, then only logs them.
    /// </summary>
    private void OnBuildUnit(ReceivePacket receivePacket)
    {
        var team = receivePacket.ReadByte();
        var characterType = (CharacterData.Type)receivePacket.ReadByte();
        var pos_x = receivePacket.ReadFloat();
        var pos_y = receivePacket.ReadFloat();
        var pos_z = receivePacket.ReadFloat();
        var direction = receivePacket.ReadByte();
        var unitID = receivePacket.ReadInt32();

        Debug.Log("OnBuildUnit Team:" + team + " Unit:" + characterType);
    }

    /// <summary>
    /// Reads the unit ID and logs it.
    /// </summary>
    private void OnDestroyUnit(ReceivePacket receivePacket)
    {
        var unitID = receivePacket.ReadInt32();

        Debug.Log("OnDestroyUnit:" + unitID);
    }

    /// <summary>
    /// Same field order as RequestChangeUnitState writes. The values are only logged.
    /// </summary>
    private void OnChangeUnitState(ReceivePacket receivePacket)
    {
        var unitID = receivePacket.ReadInt32();
        var state = receivePacket.ReadByte();
        var pos_x = receivePacket.ReadFloat();
        var pos_y = receivePacket.ReadFloat();
        var pos_z = receivePacket.ReadFloat();
        var direction = receivePacket.ReadByte();
        Debug.Log("OnUnitStateChange ID:" + unitID + " State:" + state);
    }

    /// <summary>
    /// Reads the same fields RequestDamage writes, in the same order, and logs them.
    /// </summary>
    private void OnDamage(ReceivePacket receivePacket)
    {
        var unitID = receivePacket.ReadInt32();
        var damage = receivePacket.ReadFloat();
        var hp = receivePacket.ReadFloat();
        var push = receivePacket.ReadBoolean();
        var direction = receivePacket.ReadByte();

        Debug.Log("OnDamage ID:" + unitID + " Damage:" + damage + " HP:" + hp);
    }

    /// <summary>
    /// Reads the same fields RequestHeal writes and logs them.
    /// </summary>
    private void OnHeal(ReceivePacket receivePacket)
    {
        var unitID = receivePacket.ReadInt32();
        var heal = receivePacket.ReadFloat();
        var hp = receivePacket.ReadFloat();

        Debug.Log("OnHeal ID:" + unitID + " Heal:" + heal + " HP:" + hp);
    }

    /// <summary>
    /// Goes through RequestAsync, so it reconnects and retries when needed.
    /// </summary>
    public void RequestHeroBuy(RequestInfo requestInfo, ushort heroID)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HERO_BUY);
        sendPacket.Write(heroID);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    /// <summary>
    /// The hero methods below send directly with an optional callback. They do not reconnect or
    /// retry.
    /// </summary>
    public void RequestItemEquip(ushort heroID, byte equipSlot, ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HERO_ITEM_EQUIP);
        sendPacket.Write(heroID);
        sendPacket.Write(equipSlot);

        Send(sendPacket, receiveFunc);
    }

    public void RequestSkillLevelUp(ushort heroID, byte skillID, ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HERO_SKILL_LEVEL_UP);
        sendPacket.Write(heroID);
        sendPacket.Write(skillID);

        Send(sendPacket, receiveFunc);
    }

    public void RequestHeroUpgrade(ushort heroID, ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HERO_UPGRADE);
        sendPacket.Write(heroID);

        Send(sendPacket, receiveFunc);
    }

    public void RequestHeroStarUpgrade(ushort heroID, ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.HERO_STAR_UPGRADE);
        sendPacket.Write(heroID);

        Send(sendPacket, receiveFunc);
    }

    #region .
    /// <summary>
    /// GETINFO is set before sending, so a drop during login makes OnDeactivate report ERROR. The
    /// protocol version goes first, and a mismatch comes back as InvalidProtocolVersion in OnLogin.
    /// </summary>
    public void RequestLogin(int userIndex, long authCode)
    {
        m_state = State.GETINFO;

        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.USER_LOGIN);
        sendPacket.Write((int)GameServerProtocolVersion.Version);

        sendPacket.Write(userIndex);
        sendPacket.Write(authCode);

        Send(sendPacket);
    }

    /// <summary>
    /// Writes true until the first login has completed, and false afterwards.
    /// </summary>
    public void RequestUserInfo()
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.USER_INFO);
        sendPacket.Write(!m_receivedTotalUserInfo);

        Send(sendPacket);
    }

    /// <summary>
    /// The analytics event is recorded right after the request starts, whatever the server answers.
    /// </summary>
    public void RequestSetNickname(RequestInfo requestInfo, string nickname)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.SET_NICKNAME);
        sendPacket.Write(nickname);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
        
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("닉네임설정");
    }

    public void RequestLogout()
    {
    }

    /// <summary>
    /// Success continues the login chain by requesting user info. Each failure code shows its own
    /// message, except AlreadyConnect, which shows nothing. BlockUser quits the application when
    /// the box is dismissed.
    /// </summary>
    private void OnLogin(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnLogin Result: " + errorCode);
		switch (errorCode)
		{
		    case NetErrorDefine.Success:
		        RequestUserInfo();
		        break;
		    case NetErrorDefine.InvalidProtocolVersion:
		        MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("버전이 다릅니다.\n\n마켓에서 최신버전을 설치하여\n접속해 주세요."), false);
                break;
		    case NetErrorDefine.InvalidUserID:
		        MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("정상적이지 않은 아이디입니다."), false);
                break;
		    case NetErrorDefine.AlreadyConnect:
		        break;
		    case NetErrorDefine.BlockUser:
		        MsgManager.Instance.ShowMessageBox(LocalizationManager.Instance.GetText("이 계정은 정지되었습니다."), false, Application.Quit);
                break;
        }

        // Any non-success code sets ERROR. That ends ConnectAllAsync's polling early instead of
        // letting it run to the timeout.
        if (errorCode != NetErrorDefine.Success)
        {
            m_state = State.ERROR;
        }
    }

    private void OnLogout(ReceivePacket receivePacket)
    {
    }

    /// <summary>
    /// After reading, the player's user index becomes the analytics user ID and live operations are
    /// initialised.
    /// </summary>
    private void OnUserInfo(ReceivePacket receivePacket)
    {
        receivePacket.Read(m_playerInfo);
        IgaworksUnityPluginAOS.Common.setUserId(m_playerInfo.m_userIndex.ToString());
        IgaworksUnityPluginAOS.LiveOps.initialize();
    }

    /// <summary>
    /// The shared hero table is read before the player's own heroes, in the order the packet
    /// carries them. The same pattern holds for items, dungeons and missions.
    /// </summary>
    private void OnHeros(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_herosData);
        receivePacket.Read(m_heros);
    }

    private void OnItems(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_itemsData);
        receivePacket.Read(m_items);
    }

    private void OnGameItems(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_gameItemsData);
    }

    private void OnDungeons(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_dungeonsData);
        receivePacket.Read(m_dungeons);
    }

    private void OnPvP(ReceivePacket receivePacket)
    {
        receivePacket.Read(m_pvpInfo);
    }

    private void OnGambleBox(ReceivePacket receivePacket)
    {
        receivePacket.Read(m_gambleBoxInfo);
    }

    private void OnMissions(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_missionsData);
        receivePacket.Read(m_missions);
    }

    /// <summary>
    /// Marks the full data set as received and reaches COMPLETE. That enables keep-alives and lets
    /// waiting RequestAsync calls send their packets.
    /// </summary>
    private void OnLoginComplete(ReceivePacket receivePacket)
    {
        m_receivedTotalUserInfo = true;
        m_state = State.COMPLETE;
    }

    private void OnFriendInfo(ReceivePacket receivePacket)
    {
    }

    /// <summary>
    /// Reads the same two blocks as OnItems.
    /// </summary>
    private void OnItemInfo(ReceivePacket receivePacket)
    {
        receivePacket.Read(ServerData.Instance.m_itemsData);
        receivePacket.Read(m_items);
    }

    private void OnCharacterInfo(ReceivePacket receivePacket)
    {
    }
    #endregion

    #region .mission

    /// <summary>
    /// The condition is written as a ushort, followed by its int value.
    /// </summary>
    public void RequestMissionAction(RequestInfo requestInfo, GameServer.MissionData.Condition condition, int condition_value)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.MISSION_ACTION);
        sendPacket.Write((ushort)condition);
        sendPacket.Write(condition_value);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    public void RequestMissionEnded(RequestInfo requestInfo, ushort missionID)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.MISSION_END);
        sendPacket.Write(missionID);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    /// <summary>
    /// Reads a result flag and a mission ID. The mission body is read only when the ID is known
    /// locally, so for an unknown ID the rest of the packet is left unread.
    /// </summary>
    private void OnMissionAction(ReceivePacket receivePacket)
    {
        var result             = receivePacket.ReadBoolean();

        var mission_id       = receivePacket.ReadUInt16();

        var missionInfo = m_missions.GetMissionInfo(mission_id);

        if (null != missionInfo)
        {
            missionInfo.ReadFromPacket(receivePacket);
        }

        // A completion is logged and recorded in analytics only when the flag is set and the
        // mission exists.
        if (result && null != missionInfo)
        {
            Debug.Log(string.Format("미션 완료 : {0}", missionInfo.m_missionData.m_name));
            IgaworksUnityPluginAOS.Adbrix.retention("missionComplete", missionInfo.m_missionData.m_name);
        }
    }

    #endregion

    #region .pvp
    /// <summary>
    /// Any reply goes to receiveFunc and is not tracked by the retry flow.
    /// </summary>
    public void RequestPvPRecommendPlayer(ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.PVP_RECOMMEND_PLAYER);

        Send(sendPacket, receiveFunc);
    }

    public void RequestPvPStart(uint pvpUserIndex)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.PVP_START);
        sendPacket.Write(pvpUserIndex);

        Send(sendPacket);
    }

    /// <summary>
    /// Sends the opponent index stored by OnPvPStart, so this call only makes sense after a
    /// successful PvP start.
    /// </summary>
    public void RequestPvPResult(bool win, ProcessPacketFunction receiveFunc = null)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.PVP_RESULT);
        sendPacket.Write(m_pvpInfo.m_currentPvPUserIndex);
        sendPacket.Write(win);

        Send(sendPacket, receiveFunc);
    }

    /// <summary>
    /// On success, the game type and opponent index are stored before the scene change so the game
    /// scene can use them. Other codes only log.
    /// </summary>
    private void OnPvPStart(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnPvPStart " + errorCode);
        switch (errorCode)
        {
            case NetErrorDefine.Success:
                var pvpUserIndex = receivePacket.ReadUInt32();
                m_currentGameType = GameManager.GameType.PvPOffence;
                m_pvpInfo.SetCurrentPvPUserIndex(pvpUserIndex);
                SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
                break;
        }
    }

    /// <summary>
    /// On success, the opponent index and a win flag are read, then the full PvP info. The win flag
    /// chooses between the win and lose screens.
    /// </summary>
    private void OnPvPResult(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        Debug.Log("OnPvPResult " + errorCode);
        switch (errorCode)
        {
            case NetErrorDefine.Success:
                var pvpUserIndex    = receivePacket.ReadUInt32();
                var win             = receivePacket.ReadBoolean();

                receivePacket.Read(m_pvpInfo);
                
                if (win)
                {
                    UIGameMain.Instance.ShowPvPWin();
                }
                else
                {
                    UIGameMain.Instance.ShowPvPLose();
                }
                break;
        }
    }
    #endregion
    
    #region .recommend

    public void RequestRecommendInfo(RequestInfo requestInfo)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.RECOMMEND_INFO);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    public void RequestRecommendUser(RequestInfo requestInfo, string recommendNickname)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.RECOMMEND_USER);
        sendPacket.Write(recommendNickname);

        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }

    public void RequestRecommendReward(RequestInfo requestInfo)
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.RECOMMEND_PLAYER_REWARD);
        
        m_coroutines.Start(RequestAsync(requestInfo, sendPacket));
    }
    #endregion

    #region .room
    /// <summary>
    /// Both room requests are sent directly with no payload.
    /// </summary>
    public void RequestEnterRoom()
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.ENTER_ROOM);

        Send(sendPacket);
    }

    public void RequestLeaveRoom()
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.LEAVE_ROOM);

        Send(sendPacket);
    }

    private void OnEnterRoom(ReceivePacket receivePacket)
    {
		var errorCode = (NetErrorDefine)receivePacket.ReadByte();
		switch (errorCode)
		{
		    case NetErrorDefine.Success:
		        break;
		    case NetErrorDefine.InvalidAdventure:
		        break;
		    case NetErrorDefine.NotEnoughHeart:
		        break;
		}
    }

    private void OnEnterRoomOtherUser(ReceivePacket receivePacket)
    {
        var playerInfo = new PlayerInfo();
        receivePacket.Read(playerInfo);
    }

    /// <summary>
    /// The leave reply carries an error code, a Guid and a flag, in that order.
    /// </summary>
    private void OnLeaveRoom(ReceivePacket receivePacket)
    {
        var errorCode = (NetErrorDefine)receivePacket.ReadByte();
        var userIndex = receivePacket.ReadGuid();
        var servant = receivePacket.ReadBoolean();

		switch (errorCode)
		{
		    case NetErrorDefine.Success:
		        break;
		    case NetErrorDefine.InvalidAdventure:
		        break;
		    case NetErrorDefine.NotEnoughHeart:
		        break;
		}
    }
    #endregion
    
    #region .connect relate
    /// <summary>
    /// Sets CONNECTING first so ConnectAllAsync has a state to poll. The login client's test-mode
    /// flag picks one of two fixed endpoints.
    /// </summary>
    public void Connect()
    {
        m_state = State.CONNECTING;

        if (NetworkManager.Instance.m_loginNetClient.m_testMode)
        {
            Connect(new IPEndPoint(IPAddress.Parse("192.168.0.5"), 40001));
        }
        else
        {
            Connect(new IPEndPoint(IPAddress.Parse("203.0.113.14"), 41001));
        }
    }

    /// <summary>
    /// Runs RequestAsync with no packet, which only reconnects. With the default RequestInfo, a
    /// failed reconnect shows the retry prompt.
    /// </summary>
    public void ConnectAll()
    {
        m_coroutines.Start(RequestAsync(new RequestInfo(null)));
    }

    /// <summary>
    /// Called when the connection becomes active; starts the login chain with the stored user index
    /// and auth code.
    /// </summary>
    public override void OnActivate()
    {
        Debug.Log("OnActivate");

        NetworkManager.Instance.m_gameNetClient.RequestLogin(NetworkManager.Instance.m_userIndex, NetworkManager.Instance.m_authCode);
    }

    /// <summary>
    /// A drop while connecting or logging in gives ERROR so any waiting poll stops. A drop at any
    /// other time, including after COMPLETE, resets to WAIT, so IsLogin returns false.
    /// </summary>
    public override void OnDeactivate()
    {
        Debug.Log("OnDeactivate");
        if (m_state == State.CONNECTING || m_state == State.GETINFO)
        {
            m_state = State.ERROR;
        }
        else
        {
            m_state = State.WAIT;
        }
    }

    /// <summary>
    /// Sends the same data-table hash pair as RequestGameResult. OnCheckAlive handles the reply.
    /// </summary>
    public void RequestCheckAlive()
    {
        SendPacket sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.USER_CHECKALIVE);

        sendPacket.Write(ServerData.Instance.m_gameItemsData.GetHashCode());
        sendPacket.Write(ServerData.Instance.m_herosData.GetHashCode());

        Send(sendPacket);
    }

    /// <summary>
    /// When the flag is true, reconnects are disabled before disconnecting so the drop starts no
    /// retry. The game quits when the message box is dismissed.
    /// </summary>
    private void OnCheckAlive(ReceivePacket receivePacket)
    {
        var hackDetected = receivePacket.ReadBoolean();

        if (hackDetected)
        {
            m_possibleReconnect = false;
            MsgManager.Instance.ShowMessageBox("find hack. shutdown game.", false, OnHack);
            Disconnect();
        }
    }

    /// <summary>
    /// The report is sent before the local shutdown, which follows the same path as OnCheckAlive.
    /// </summary>
    public void RequestFindHack(string hackMessage)
    {
        var sendPacket = SendPacket.Create();

        sendPacket.SetID(PacketID.FINDHACK);

        sendPacket.Write(hackMessage);

        Send(sendPacket);

        m_possibleReconnect = false;
        MsgManager.Instance.ShowMessageBox("find hack. shutdown game.", false, OnHack);
        Disconnect();
    }

    private void OnHack()
    {
        Application.Quit();
    }

    /// <summary>
    /// Coroutines are advanced on every call. The keep-alive is sent only while active and
    /// COMPLETE, at most once per 15 seconds. For example, if it was last sent at t=0, nothing is
    /// sent at t=14.9, and at t=15.0 it is sent and the timer resets.
    /// </summary>
    public override void OnUpdate()
    {
        m_coroutines.Update();

        if (IsActive() && m_state == State.COMPLETE)
        {
            DateTime currentTime = DateTime.Now;
            var diff = currentTime - m_lastSendCheckAlive;

            if (diff.TotalSeconds >= 15f)
            {
                RequestCheckAlive();
                m_lastSendCheckAlive = currentTime;
            }
        }
    }

    public void SetSelectDungeon(DungeonInfo info)
    {
        m_selectedDungeonInfo = info;
    }

    public void SetSelectHeroInfo(HeroInfo info)
    {
        m_selectedHeroInfo = info;
    }

    public void SetCurrentGameType(GameManager.GameType gameType)
    {
        m_currentGameType = gameType;
    }

    /// <summary>
    /// Requires both an active connection and a completed login; an active session still in GETINFO
    /// counts as not logged in.
    /// </summary>
    public bool IsLogin()
    {
        if (IsActive() == false)
        {
            return false;
        }

        if (m_state == State.COMPLETE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns at once when reconnects are disabled or the client is already logged in. Otherwise
    /// it connects and polls 150 times every 0.1 s, about 15 seconds, for COMPLETE or ERROR. It
    /// only logs the outcome, so callers check m_state themselves. It sets m_isTryAsyncConnect and
    /// leaves clearing it to the caller.
    /// </summary>
    public IEnumerator ConnectAllAsync()
    {
        if (!m_possibleReconnect)
        {
            yield break;
        }

        if (IsLogin() == false)
        {
            m_isTryAsyncConnect = true;

            bool succeed = false;
            Connect();

            for (int i = 0; i < 150; ++i)
            {
                yield return m_coroutines.WaitForSeconds(0.1f);

                if (m_state == State.COMPLETE)
                {
                    succeed = true;
                    break;
                }
                if (m_state == State.ERROR)
                {
                    Debug.LogError("Game Server Error");
                    yield break;
                }
            }

            if (succeed == false)
            {
                Debug.LogError("Game Server Timeout");
                yield break;
            }
        }
    }

    /// <summary>
    /// Main request path: reconnect if needed, send, wait for the reply, and on failure offer a
    /// retry or shut down. A null packet means reconnect only.
    /// </summary>
    IEnumerator RequestAsync(RequestInfo requestInfo, SendPacket packet = null)
    {
        if (!m_possibleReconnect)
        {
            yield break;
        }

        // A request arriving during another caller's reconnect is dropped. It gets no callback,
        // loading indicator or failure message.
        if (m_isTryAsyncConnect)
        {
            Debug.LogError(string.Format("Already try connecting. {0}", packet != null ? packet.m_id : "none"));
            yield break;
        }

        m_isReceiveResponse = false;

        // When inactive, it waits 2 s and then makes up to two reconnect attempts, with a
        // disconnect and a 1 s pause after each failed one. In the worst case that is about 2 + 2
        // × (15 + 1) = 34 seconds before giving up.
        if (IsActive() == false)
        {
            Debug.LogWarning("접속이 안되어 있네. 재접속 시도");

            if (requestInfo.m_showLoading)
            {
                MsgManager.Instance.ShowLoadingIndicator(true);
            }

            yield return m_coroutines.WaitForSeconds(2f);

            for (int i = 0; i < 2; ++i)
            {
                var connect = ConnectAllAsync();
                // Nested enumerators are stepped by hand and their yields passed on, so their
                // waits run on the same m_coroutines scheduler.
                while (connect.MoveNext())
                {
                    yield return connect.Current;
                }
                if (m_state == State.COMPLETE)
                {
                    Debug.Log("재접속이 성공되었네");
                    break;
                }
                Disconnect();
                yield return m_coroutines.WaitForSeconds(1f);
            }
            m_isTryAsyncConnect = false;
        }

        bool succeed = false;

        // Only a COMPLETE session sends. An active session still logging in fails here without
        // trying to reconnect.
        if (m_state == State.COMPLETE)
        {
            if (packet != null)
            {
                var request = SendAndWaitForResponse(requestInfo, packet);
                while (request.MoveNext())
                {
                    yield return request.Current;
                }

                if (m_isReceiveResponse)
                {
                    succeed = true;
                }
            }
            else
            {
                succeed = true;
            }
        }
        else
        {
            Debug.LogError("Fail to connect server async");
        }

        // The indicator is hidden on every path, even when the reconnect branch that shows it was
        // skipped.
        if (requestInfo.m_showLoading)
        {
            MsgManager.Instance.ShowLoadingIndicator(false);
        }

        if (!succeed && requestInfo.m_showMessageAtFail)
        {
            // The incremented counter travels into the retry call. Failures that see counts 0
            // through 9 each get a retry prompt, ten in all. The eleventh failure sees 10 and
            // shuts the game down.
            if (requestInfo.m_reconnectCount++ < 10)
            {
                var messageBox = MsgManager.Instance.ShowMessageBoxAsync("Can not connect to server.\nTry again?", false);
                while (messageBox.MoveNext())
                {
                    yield return messageBox.Current;
                }
                // The retry re-enters RequestAsync from the top, so it checks the reconnect state
                // again and may reconnect before resending.
                var retry = RequestAsync(requestInfo, packet);
                while (retry.MoveNext())
                {
                    yield return retry.Current;
                }
            }
            else
            {
                var messageBox = MsgManager.Instance.ShowMessageBoxAsync("Can not connect to server.\nShutdown game.", false);
                while (messageBox.MoveNext())
                {
                    yield return messageBox.Current;
                }
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Sends the packet with the request's response function. A reply counts as received once
    /// ContainUniquePacketFunctionMap no longer reports the packet's m_unique. If the send fails,
    /// or the entry stays past 50 polls of 0.1 s (about 5 seconds), the client disconnects and
    /// m_isReceiveResponse stays false.
    /// </summary>
    IEnumerator SendAndWaitForResponse(RequestInfo requestInfo, SendPacket packet)
    {
        if (Send(packet, requestInfo.m_responseFunction) == false)
        {
            Debug.LogWarning("전송 실패했네");
            Disconnect();
            yield break;
        }

        bool succeed = false;
        for (int i = 0; i < 50; ++i)
        {
            yield return m_coroutines.WaitForSeconds(0.1f);

            if (ContainUniquePacketFunctionMap(packet.m_unique) == false)
            {
                succeed = true;
                break;
            }
        }

        if (succeed == false)
        {
            Debug.LogWarning("전송 실패했네2");
            Disconnect();
            yield break;
        } 
        // Set only on success. RequestAsync reads it to decide whether to offer a retry.
        m_isReceiveResponse = true;
    }
    #endregion
}
