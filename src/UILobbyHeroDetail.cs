/*
 * Hero detail screen that shows equipment slots, name, illustration, the info, skill and costume
 * tabs and a 3D preview model, and sends level-up and star-upgrade requests. SetInfo is the one
 * place that redraws everything. Refresh, the left and right buttons and the server replies all
 * lead back to it, the replies by broadcasting Refresh. The detail map and the preview model
 * follow this component's enabled state. Each reply changes state only on Success, and the local
 * hero is updated before the broadcast.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetail : MonoBehaviour {
    public UIEquipIcon[] m_equipIcons;
    public UILabel m_levelLabel;
    public UILabel m_heroNameLabel;
    public UIItemPopup m_itemPopup;
    public UILobbyHeroDetailIllust m_heroDetailIllust;
    public UILobbyHeroDetailInfo m_heroDetailInfo;
    public UILobbyHeroDetailSkill m_heroDetailSkill;
    public GameObject m_heroDetailInfoWindow;
    public UILobbyHeroDetailCostume m_heroDetailCostume;
    public UIToggle m_illustButton;
    public UISlider m_soulStoneSlider;
    public UILabel m_soulStoneLabel;
    public GameObject m_heroDetailMap;

    public UIHeroStarUpgrade m_heroStarUpgrade;

    public UISprite m_illustSprite;

    public HeroInfo m_heroInfo { get; protected set; }

    /// <summary>
    /// This panel's own preview model; it is replaced on every SetInfo and hidden or shown along
    /// with the panel.
    /// </summary>
    private GameObject m_previewHero;

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Shows the map and any existing preview model again; no new model is created here.
    /// </summary>
    void OnEnable() {
        m_heroDetailMap.SetActive(true);

        if (m_previewHero != null) {
            m_previewHero.SetActive(true);
        }
    }

    void OnDisable() {
        m_heroDetailMap.SetActive(false);

        if (m_previewHero != null) {
            m_previewHero.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Receives the Refresh broadcast and redraws with the hero already held.
    /// </summary>
    void Refresh() {
        SetInfo(m_heroInfo);
    }

    /// <summary>
    /// Broadcasts Refresh before popping the panel, so other screens update to the latest hero
    /// state.
    /// </summary>
    public void OnClickBackButton() {
        UIRoot.Broadcast("Refresh");
        LobbyMain.Instance.PopPanelState();
    }

    public void SetInfo(HeroInfo info) {
        m_heroInfo = info;

        // Icon i is bound to equip slot i, so the order of m_equipIcons must match the hero's slot
        // order.
        for (int i = 0; i < m_equipIcons.Length; ++i) {
            UIEquipIcon equip = m_equipIcons[i];
            equip.SetInfo(m_heroInfo, (byte)i);

            // Clearing first keeps exactly one click handler per icon however often SetInfo runs.
            // The local equip is declared inside the loop, so each handler captures its own icon.
            UIEventTrigger clickTrigger = equip.GetComponent<UIEventTrigger>();
            clickTrigger.onClick.Clear();
            clickTrigger.onClick.Add(new EventDelegate(() => OnClickEquipIcon(equip)));
        }

        m_illustSprite.spriteName = string.Format("hero_illust_{0}", m_heroInfo.m_heroData.m_hero_id);

        // Grade 0 shows the plain name; grade 3 shows the name followed by a gold-coloured +3.
        if (m_heroInfo.m_grade == 0) {
            m_heroNameLabel.text = string.Format("{0}", m_heroInfo.m_heroData.m_name);
        }
        else {
            m_heroNameLabel.text = string.Format("{0} [D7AF61]+{1}", m_heroInfo.m_heroData.m_name, m_heroInfo.m_grade);
        }

        m_heroDetailIllust.SetInfo(m_heroInfo);
        m_heroDetailInfo.SetInfo(m_heroInfo);
        m_heroDetailSkill.SetInfo(m_heroInfo);

        m_heroDetailCostume.SetInfo(m_heroInfo);

        // 캐릭터 소울스톤
        ushort heroItemID = (ushort)(3000 + m_heroInfo.m_heroData.m_hero_id);
        uint count = NetworkManager.Instance.m_gameNetClient.m_items.GetItemCount(heroItemID);

        // Destroys the previous model before loading the new one, so only one preview exists; a
        // missing prefab leaves none.
        if (m_previewHero != null) {
            Object.DestroyObject(m_previewHero);
            m_previewHero = null;
        }

        Object prefab = Resources.Load(string.Format("LobbyHero/{0}", m_heroInfo.GetResourceName(0, true)));
        if (prefab != null) {
            m_previewHero = Object.Instantiate(prefab) as GameObject;
        }
    }

    /// <summary>
    /// Uses the same slot-plus-one mapping as the icons: slot 2 opens the popup for item 3.
    /// </summary>
    public void OnClickEquipIcon(UIEquipIcon equip) {
        ushort itemID = (ushort)(equip.m_equipSlot + 1);

        m_itemPopup.SetInfo(m_heroInfo, ServerData.Instance.m_itemsData.GetData(itemID), equip.m_equipSlot);
        m_itemPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each tab toggle gives its panel the current hero before showing it, and turning the toggle
    /// off hides only that panel; the info, illust and skill tabs also show the shared window.
    /// </summary>
    public void OnChangeDetailInfoButton(UIToggle button) {
        if (button.value) {
            m_heroDetailInfo.SetInfo(m_heroInfo);
            m_heroDetailInfo.gameObject.SetActive(true);
            m_heroDetailInfoWindow.gameObject.SetActive(true);
        }
        else {
            m_heroDetailInfo.gameObject.SetActive(false);
        }
    }

    public void OnChangeIllustButton(UIToggle button) {
        if (button.value) {
            m_heroDetailIllust.SetInfo(m_heroInfo);
            m_heroDetailIllust.gameObject.SetActive(true);
            m_heroDetailInfoWindow.gameObject.SetActive(true);
        }
        else {
            m_heroDetailIllust.gameObject.SetActive(false);
        }
    }

    public void OnChangeSkillButton(UIToggle button) {
        if (button.value) {
            m_heroDetailSkill.SetInfo(m_heroInfo);
            m_heroDetailSkill.gameObject.SetActive(true);
            m_heroDetailInfoWindow.gameObject.SetActive(true);
        }
        else {
            m_heroDetailSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the other tabs, the costume tab hides the shared info window.
    /// </summary>
    public void OnChangeCostumeButton(UIToggle button) {
        if (button.value) {
            m_heroDetailCostume.SetInfo(m_heroInfo);
            m_heroDetailCostume.gameObject.SetActive(true);
            m_heroDetailInfoWindow.gameObject.SetActive(false);
        }
        else {
            m_heroDetailCostume.gameObject.SetActive(false);
        }
    }

    public void OnClickLeftButton() {
        ShowNeighbour(-1);
    }

    public void OnClickRightButton() {
        ShowNeighbour(1);
    }

    // 보유 영웅 목록에서 앞뒤 영웅으로 넘긴다. 끝에서는 반대쪽 끝으로 돌아간다.
    void ShowNeighbour(int step) {
        System.Collections.Generic.List<HeroInfo> heroList = NetworkManager.Instance.m_gameNetClient.m_heros.GetHeroList();
        int index = heroList.IndexOf(m_heroInfo);
        // Adding Count before the modulo keeps the index non-negative. With 5 heroes, index 0 with
        // step -1 gives (0 - 1 + 5) % 5 = 4, and index 4 with step 1 gives 0. A hero missing from
        // the list has index -1, so step 1 lands on 0.
        SetInfo(heroList[(index + step + heroList.Count) % heroList.Count]);
    }

    public void OnClickUpgrade() {
        NetworkManager.Instance.m_gameNetClient.RequestHeroUpgrade(m_heroInfo.m_heroData.m_hero_id,
            (ReceivePacket receivePacket) => { OnReceiveHeroUpgrade(receivePacket); });
    }

    void OnReceiveHeroUpgrade(ReceivePacket receivePacket) {
        // The result byte comes first, and only Success changes any state.
        NetErrorDefine result = (NetErrorDefine)receivePacket.ReadByte();
        switch (result) {
        case NetErrorDefine.Success:
            ushort itemType = receivePacket.ReadUInt16();
            // The local hero is upgraded before the broadcast, so the Refresh that redraws this
            // panel through SetInfo already sees the new state.
            m_heroInfo.Upgrade();
            UIRoot.Broadcast("Refresh");
            MsgManager.Instance.ShowMessageBox("[AAAAFF]성장 되었습니다.[-]\n\n새로운 스킬을 획득했습니다.", false);
            break;

        case NetErrorDefine.NotEnoughItem:
            break;
        }
    }

    public void OnClickStarUpgrade() {
        NetworkManager.Instance.m_gameNetClient.RequestHeroStarUpgrade(m_heroInfo.m_heroData.m_hero_id,
            (ReceivePacket receivePacket) => { OnReceiveHeroStarUpgrade(receivePacket); });
    }

    void OnReceiveHeroStarUpgrade(ReceivePacket receivePacket) {
        NetErrorDefine result = (NetErrorDefine)receivePacket.ReadByte();
        switch (result) {
        case NetErrorDefine.Success:
            {
                // These reads must follow the reply's layout (hero ID, grade, item ID, delete
                // count, coin), since each read advances through the packet.
                ushort heroID = receivePacket.ReadUInt16();
                byte grade = receivePacket.ReadByte();
                ushort itemID = receivePacket.ReadUInt16();
                uint deleteCount = receivePacket.ReadUInt32();
                long coin = receivePacket.ReadInt64();
                // Applies the reply locally: the hero gains a star, the player's coin is set from
                // the returned value, and deleteCount of itemID is removed.
                m_heroInfo.StarUpgrade();
                NetworkManager.Instance.m_gameNetClient.m_playerInfo.SetCoin(coin);
                NetworkManager.Instance.m_gameNetClient.m_items.Delete(itemID, deleteCount);
                UIRoot.Broadcast("Refresh");

                // SetInfo has to run before activation, because the star-upgrade panel starts its
                // presentation in OnEnable.
                m_heroStarUpgrade.SetInfo(m_heroInfo);
                m_heroStarUpgrade.gameObject.SetActive(true);
            }
            break;

        case NetErrorDefine.MaxLevel:
            break;
        }        
    }
}
