/*
 * The item shop of the battle: it lists the items with their prices and the hero's money, and
 * buys one for the player's hero when its id is picked; a purchase the money does not cover, or
 * that finds no free slot, is refused with a tip.
 */
using System.Text;
using UnityEngine;

public class UIGameShop : MonoBehaviour
{
    public UILabel m_itemListLabel;
    public UILabel m_moneyLabel;

    void OnEnable()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameItemData item in GameServer.ServerData.Instance.m_gameItemsData.GetDataList())
        {
            sb.AppendFormat("{0} {1} {2}$\n", item.m_item_id, item.m_name, item.m_price);
        }
        m_itemListLabel.text = sb.ToString();
    }

    void Update()
    {
        Actor actor = ActorManager.Instance.GetControlActor();
        if (actor != null)
        {
            m_moneyLabel.text = string.Format("{0}$", actor.m_money.value);
        }
    }

    public void OnClickBuyButton(int itemID)
    {
        if (ActorManager.Instance.GetControlActor().BuyGameItem((ushort)itemID) == false)
        {
            MsgManager.Instance.ShowTip("구입할 수 없습니다.");
        }
    }

    public void OnClickCloseButton()
    {
        gameObject.SetActive(false);
    }
}
