/*
 * Keeps each player's state per unit type. CharacterInfo pairs a shared CharacterData catalogue
 * entry with its own level, experience, activation flag and last build time. Characters builds one
 * CharacterInfo per CharacterData.Type from ServerData.Instance, so list position equals the type
 * value and lookups index by casting the type. Serialization walks that fixed list with no count
 * in front, so sender and receiver need the same Type.Max.
 */
namespace GameServer
{
	using System.Collections.Generic;
    using System;

	public class CharacterInfo : VallaDor.IPacketSerialize
	{
        private object m_asyncObject;
        public CharacterInfo(CharacterData characterData)
        {
			this.m_asyncObject				= new object();
			this.m_characterData			= characterData;
            Init();
        }

        public byte m_level { get; protected set; }
        public int m_experience { get; protected set; }
        public bool m_activate { get; protected set; }
        public DateTime m_activateDateTime { get; protected set; }

		/// <summary>
		/// A public field written outside the lock; Init sets it to -1000, far before any match
		/// time.
		/// </summary>
		public float m_lastBuildTime;
		public CharacterData			m_characterData			{ get; protected set; }
		/// <summary>
		/// Cooldown and price are read from the catalogue entry, so all players see the same
		/// values.
		/// </summary>
		public float					CoolTime				{ get { return this.m_characterData.m_coolTime; } }
		public int						Price					{ get { return this.m_characterData.m_price; } }

		public void Init()
		{
			lock(this.m_asyncObject)
			{
                this.m_level				= 1;
                this.m_experience			= 0;
				this.m_activate				= false;
				this.m_lastBuildTime		= -1000f;

				this.m_activateDateTime		= DateTime.MinValue;
			}
		}

		/// <summary>
		/// A unit can be activated only once: a second call returns false and keeps the first
		/// timestamp, which is local machine time from DateTime.Now.
		/// </summary>
		public bool Activate()
		{
			lock(this.m_asyncObject)
			{
				if (this.m_activate == true)
				{
					return false;
				}

				this.m_activate						= true;
				this.m_activateDateTime				= DateTime.Now;
			}

			return true;
		}

		public void SetInfo(byte level, bool activate, DateTime activateDateTime)
		{
			lock(this.m_asyncObject)
			{
                this.m_level				= level;
				this.m_activate				= activate;
				this.m_activateDateTime		= activateDateTime;
			}
		}

		/// <summary>
		/// Only the level, activation flag and activation time are written, in the order
		/// ReadFromPacket reads them.
		/// </summary>
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(this.m_asyncObject)
			{
                packet.Write(this.m_level);
				packet.Write(this.m_activate);
				packet.Write(this.m_activateDateTime);
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(this.m_asyncObject)
			{
                this.m_level				= packet.ReadByte();
				this.m_activate				= packet.ReadBoolean();
				this.m_activateDateTime		= packet.ReadDateTime();
			}
		}
	}

	public class Characters : VallaDor.IPacketSerialize
	{
		protected List<CharacterInfo>			m_characterList;

		public Characters()
      	{
			// Capacity is Type.Max (30), and the loop adds one entry per type in enum order.
			m_characterList					= new List<CharacterInfo>((int)CharacterData.Type.Max);
			for (byte i = 0; i < (int)CharacterData.Type.Max; ++i)
			{
				// GetCharacterData returns null for a type past the catalogue's end, which would
				// leave m_characterData null.
				m_characterList.Add(new CharacterInfo(ServerData.Instance.m_charactersData.GetCharacterData((CharacterData.Type)i)));
			}
      	}

		public void Init()
		{
			foreach (CharacterInfo cell in m_characterList)
			{
				cell.Init();
			}
		}

		/// <summary>
		/// Returns null when the type is past the end of the list.
		/// </summary>
		public CharacterInfo GetCharacterInfo(CharacterData.Type type)
		{
            if ((byte)type < 0 || (byte)type >= m_characterList.Count)
			{
				return null;
			}

			return m_characterList[(byte)type];
		}

		public bool ActivateCharacter(CharacterData.Type type)
		{
			if ((byte)type < 0 || (byte)type >= m_characterList.Count)
			{
				return false;
			}

			return m_characterList[(byte)type].Activate();
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			foreach (CharacterInfo cell in m_characterList)
			{
				cell.WriteToPacket(packet);
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			foreach (CharacterInfo cell in m_characterList)
			{
				cell.ReadFromPacket(packet);
			}
		}
	}
}
