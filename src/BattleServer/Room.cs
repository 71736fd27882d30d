/*
 * Models a two-seat battle room. The constructor creates slots 0 and 1, and each RoomSlot pairs a
 * PlayerInfo with a loading percentage. Players are seated by slot position, but loading progress
 * is reported by user index and matched against the seated players. Entering Playing forces every
 * slot to 100 percent. WriteToPacket appends the room index, the state and, for each slot, whether
 * it is seated and its user, after the base data, under the shared lock.
 */
using System;
using System.Collections.Generic;

using VallaDor;

namespace BattleServer
{
	public class Room : RoomBase
	{
		public Room()
		{
			m_slots = new List<RoomSlot>( 2 );
			m_slots.Add( new RoomSlot(this, 0) );
			m_slots.Add( new RoomSlot(this, 1) );
		}

		public List<RoomSlot> m_slots { get; protected set; }

		public PlayerInfo GetUser(byte slot)
		{
			return m_slots[slot].m_user;
		}

		public void SetUser(byte slot, PlayerInfo playerInfo)
		{
			// Slot numbers beyond the two created slots are ignored without error.
			if (slot >= m_slots.Count)
				return;

			m_slots[slot].SetUser(playerInfo);
		}	

		public void SetState(State state)
		{
			m_state = state;

			if ( m_state == State.Playing )
			{
				foreach ( var v in m_slots )
				{
					v.m_loadingPercent = 100;
				}
			}
		}

		public RoomSlot GetRoomSlot( byte slot )
		{
			// The List indexer throws for any slot number past 1.
			return m_slots[slot];
		}

		public void SetLoadingPercent( int userIndex, byte percent )
		{
			// userIndex is an int, so this calls the overload that searches by player, not by
			// position. A user who is not seated yields null, and nothing changes.
			var slot = GetRoomSlot( userIndex );

			if ( slot == null )
				return;

			slot.m_loadingPercent = percent;
		}

		public RoomSlot GetRoomSlot( int userIndex )
		{
			foreach ( var v in m_slots )
			{
				if ( v.m_user == null )
					continue;
				if ( v.m_user.m_userIndex == userIndex )
					return v;
			}
			return null;
		}

		public override void WriteToPacket(SendPacket packet)
		{
			base.WriteToPacket(packet);

			lock ( m_asyncObject )
			{
				packet.Write(m_roomIndex);

				packet.Write((byte)m_state);

				for ( int i = 0; i < m_slots.Count; ++i )
				{
					if ( m_slots[i].m_user != null )
					{
						packet.Write( true );
						packet.Write(m_slots[i].m_user);
					}
					else
					{
						packet.Write( false );
					}
				}
			}
		}

		public override void ReadFromPacket(ReceivePacket packet)
		{
			base.ReadFromPacket(packet);

			lock ( m_asyncObject )
			{
				m_roomIndex = packet.ReadInt32();

				m_state = (State)packet.ReadByte();

				for ( int i = 0; i < m_slots.Count; ++i )
				{
					bool isNotNull = packet.ReadBoolean();
					if ( isNotNull )
					{
						PlayerInfo user = new PlayerInfo();
						packet.Read(user);
						m_slots[i].SetUser(user);
					}
				}
			}
		}
	}

	public class RoomSlot
	{
		public RoomSlot( Room room, byte slot )
		{
			m_room = room;
			m_slot = slot;
		}

		public Room m_room { get; protected set; }
		public byte m_slot { get; protected set; }

		public PlayerInfo m_user { get; protected set; }
		public byte m_loadingPercent;

		public void SetUser( PlayerInfo user )
		{
			m_loadingPercent = 0;
			m_user = user;
		}
	}
}
