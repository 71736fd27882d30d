/*
 * Manages all active status effects on one actor, kept newest first in a linked list. Each frame
 * OnUpdate advances every effect and removes those that report they have expired. Adding an effect
 * first checks its group: an existing effect of that group is replaced only by an equal or higher
 * priority, otherwise the new effect is refused. Every removal path calls the effect's OnDisable,
 * so its visuals and state changes are undone.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer;

public class ActorBuffsInfo
{
    public ActorBuffsInfo(Actor actor)
    {
        m_buffList = new LinkedList<ActorBuffInfo>();
        m_actor = actor;
    }

    public void OnUpdate(float elapsedTime)
    {
        LinkedListNode<ActorBuffInfo> node = m_buffList.First;
        while (node != null)
        {
            // Next is saved before the update because RemoveBuff unlinks the current node.
            LinkedListNode<ActorBuffInfo> temp = node.Next;
            if (node.Value.OnUpdate(elapsedTime) == false)
            {
                RemoveBuff(node.Value);
            }
            node = temp;
        }
    }

    public bool AddBuff(BuffsData.Type buffType, Actor castActor = null)
    {
        return AddBuff((ushort)buffType, castActor);
    }

    public bool AddBuff(ushort buffID, Actor castActor = null)
    {
        return AddBuff(GameServer.ServerData.Instance.m_buffsData.GetData(buffID), castActor);
    }

    public bool AddBuff(GameServer.BuffData buff, Actor castActor = null)
    {
        // Turrets refuse every buff.
        if( m_actor.m_actorType == Actor.ActorType.Turret )
        {
            return false;
        }
        ActorBuffInfo info = GetSameGroup(buff.m_group);
        if( info != null )
        {
            // Equal priority also replaces, so reapplying the same buff restarts its duration. For
            // example, priority 2 replaces a 2 but is refused by a 3.
            if (buff.m_priority >= info.m_buffData.m_priority)
            {
                RemoveBuff(info);
            }
            else
            {
                return false;
            }
        }

        info = new ActorBuffInfo(m_actor, buff, castActor);
        // The buff is linked in before OnEnable runs, so lookups made during enabling already find
        // it.
        m_buffList.AddFirst(info);
        info.OnEnable();

        return true;
    }

    public void RemoveBuff(BuffsData.Type buffType)
    {
        RemoveBuff(GetBuff(buffType));
    }

    public void RemoveBuff(ushort buffID)
    {
        RemoveBuff((BuffsData.Type)buffID);
    }

    public void RemoveBuff(ActorBuffInfo info)
    {
        // Also absorbs the null that GetBuff returns when the type is absent.
        if (info == null)
        {
            return;
        }

        // The buff is unlinked first, then disabled.
        m_buffList.Remove(info);

        info.OnDisable();
    }

    public void ClearBuff()
    {
        foreach( ActorBuffInfo info in m_buffList )
        {
            info.OnDisable();
        }

        // The list is cleared only after every buff has been disabled, because removing during the
        // foreach would break the enumeration.
        m_buffList.Clear();
    }

    public ActorBuffInfo GetBuff(BuffsData.Type buffType)
    {
        foreach( ActorBuffInfo info in m_buffList )
        {
            if (info.m_buffData.m_id == (ushort)buffType)
            {
                return info;
            }
        }

        return null;
    }

    public bool ContainBuff(BuffsData.Type buffType)
    {
        foreach (ActorBuffInfo info in m_buffList)
        {
            if (info.m_buffData.m_id == (ushort)buffType)
            {
                return true;
            }
        }

        return false;
    }

    public ActorBuffInfo GetSameGroup(ushort groupID)
    {
        // Group 0 marks an ungrouped buff, so it never conflicts with another.
        if (groupID == 0)
            return null;

        foreach (ActorBuffInfo info in m_buffList)
        {
            if (info.m_buffData.m_group == groupID)
            {
                return info;
            }
        }

        return null;
    }

    Actor m_actor;
    LinkedList<ActorBuffInfo> m_buffList;
}
