/*
 * One skill row: it remembers the hero and skill index and sends a skill level-up request when its
 * plus button is clicked. A successful reply passes the new coin and skill point state to the
 * player info and broadcasts Refresh. When coins or skill points are short, it shows a message box
 * instead.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetailSkillInfo : MonoBehaviour {
    public UISprite m_skillIcon;
    public UILabel m_nameLabel;
    public UILabel m_levelLabel;
    public UILabel m_priceLabel;
    public UIButton m_plusButton;
    public UISprite m_coinIcon;

    public HeroInfo m_heroInfo { get; protected set; }
    public byte m_skillID { get; protected set; }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// skillID is the row index that the skill tab passes in, so row 0 levels skill 0.
    /// </summary>
    public void SetInfo(HeroInfo info, byte skillID) {
        m_heroInfo = info;
        m_skillID = skillID;

        HeroSkillData heroSkillData = info.m_heroData.GetSkillData(skillID);
    }

    public void OnClickPlusButton() {
        NetworkManager.Instance.m_gameNetClient.RequestSkillLevelUp(m_heroInfo.m_heroData.m_hero_id, m_skillID,
            (ReceivePacket receivePacket) => { OnReceiveSkillLevelUp(receivePacket); });
    }

    void OnReceiveSkillLevelUp(ReceivePacket receivePacket) {
        NetErrorDefine result = (NetErrorDefine)receivePacket.ReadByte();
        switch (result) {
        case NetErrorDefine.Success:
            {
                // These reads must follow the reply's layout (hero ID, skill ID, coin, skill
                // points, next point time), since each read advances through the packet.
                ushort heroID = receivePacket.ReadUInt16();
                byte skillID = receivePacket.ReadByte();
                long coin = receivePacket.ReadInt64();
                byte skillPoint = receivePacket.ReadByte();
                System.DateTime skillPointTime = receivePacket.ReadDateTime();
                // The server's coin and skill point values go to the player info before Refresh is
                // broadcast, so redrawn screens show them.
                NetworkManager.Instance.m_gameNetClient.m_playerInfo.SetCoin(coin);
                NetworkManager.Instance.m_gameNetClient.m_playerInfo.SetSkillInfo(skillPoint, skillPointTime);
                UIRoot.Broadcast("Refresh");
            }
            break;

        case NetErrorDefine.NotEnoughCoin:
            MsgManager.Instance.ShowMessageBox("코인이 부족합니다.", false);
            break;

        case NetErrorDefine.NotEnoughSkillPoint:
            MsgManager.Instance.ShowMessageBox("스킬 포인트가 부족합니다.", false);
            break;

        // A max-level reply changes nothing and shows no message.
        case NetErrorDefine.MaxLevel:
            break;
        }
    }
}
