/*
 * Defines the unit catalogue. The Type enum names every buildable unit and projectile with byte
 * values 0–29. CharactersData fills a list with one CharacterData per type, holding its display
 * name, price and build cooldown. Entries are added in enum order so that an entry's index equals
 * its type value, which GetCharacterData relies on when it casts the type to an index. Characters
 * builds per-player state from these entries, and CharacterInfo reads price and cooldown through
 * them.
 */
namespace GameServer
{
	using System.Collections.Generic;

	public class CharacterData : VallaDor.IPacketSerialize
	{
		/// <summary>
		/// Values are used directly as list indices here and in Characters, so they must stay
		/// continuous from 0.
		/// </summary>
		public enum Type : byte
		{
			Dog				= 0,
			SwordCat		= 1,
			BombMan			= 2,
			NinjaCat		= 3,
			Observer		= 4,
			Butterfly		= 5,
			FireCat			= 6,
			FishCat			= 7,
			Healer			= 8,
			Lamb			= 9,
			LongCat			= 10,
			Squirrel		= 11,
			UFO				= 12,
			Firebat			= 13,
			BlackCat		= 14,
			HeadShip		= 15,

			Reserved1		= 16,
			Reserved2		= 17,
			Boss			= 18,
			Reserved10		= 19,
			Reserved11		= 20,
			Reserved12		= 21,
			Reserved13		= 22,
			Reserved14		= 23,
			Sword			= 24,
			Missile			= 25,
			FireMissile		= 26,
			Nuclear			= 27,
			BlackMissile	= 28,
			DropBomb		= 29,

			/// <summary>
			/// Max is a count, not a unit: it sizes the lists and bounds the Characters loop, so
			/// any new type must come before it with the next value.
			/// </summary>
			Max				= 30,
		}

		private object m_asyncObject;

		/// <summary>
		/// Outside code cannot change the fields, so price and cooldown stay fixed per type once
		/// built.
		/// </summary>
		public CharacterData(CharacterData.Type type, string name, int price, float coolTime)
		{
			this.m_type						= type;
			this.m_name						= name;
			this.m_price					= price;
			this.m_coolTime					= coolTime;
			this.m_asyncObject				= new object();
		}

		public CharacterData.Type	m_type				{ get; protected set; }
		public string				m_name				{ get; protected set; }
		public	int					m_price				{ get; protected set; }
		public float				m_coolTime			{ get; protected set; }

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
		}
	}

	public class CharactersData : VallaDor.IPacketSerialize
	{
		protected List<CharacterData>	m_characterDataList;

		public CharactersData()
      	{
			// Capacity is Type.Max, matching the one entry added per type below.
			m_characterDataList				= new List<CharacterData>((int)CharacterData.Type.Max);

			// Each Add must follow enum order: Dog goes first and gets index 0, matching Type.Dog
			// = 0. For example, NinjaCat has value 3, so it sits at index 3 and costs 400 with a
			// 3-second cooldown. Adding out of order would make GetCharacterData return another
			// unit's data.
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Dog, "Dog", 100, 1f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.SwordCat, "Sword Cat", 200, 1.2f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.BombMan, "Bomb Man", 150, 1f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.NinjaCat, "Ninja Cat", 400, 3f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Observer, "Observer", 500, 10f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Butterfly, "Butterfly", 600, 3f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.FireCat, "Fire Cat", 700, 3f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.FishCat, "Fish Cat", 1500, 10));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Healer, "Healer", 800, 10));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Lamb, "Lamb", 1200, 6));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.LongCat, "Long Cat", 1500, 8));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Squirrel, "Squirrel", 2000, 10));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.UFO, "UFO", 800, 4));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Firebat, "Firebat", 400, 4));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.BlackCat, "BlackCat", 600, 4f));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.HeadShip, "HeadShip", 2500, 15f));
			// From Reserved1 onward every price is 0, and from Boss onward every cooldown is 0 as
			// well.
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved1, "Reserved", 0, 1));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved2, "Reserved", 0, 1));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Boss, "Boss", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved10, "Reserved", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved11, "Reserved", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved12, "Reserved", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved13, "Reserved", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Reserved14, "Reserved", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Sword, "Sword", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Missile, "Missile", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.FireMissile, "FireMissile", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.Nuclear, "Nuclear", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.BlackMissile, "BlackMissile", 0, 0));
			m_characterDataList.Add(new CharacterData(CharacterData.Type.DropBomb, "DropBomb", 0, 0));
      	}

		/// <summary>
		/// The byte cast maps the enum to its index, and a value at or past the list count returns
		/// null; for example Max (30) returns null because the list holds indices 0–29.
		/// </summary>
		public CharacterData GetCharacterData(CharacterData.Type type)
		{
			if ((byte)type < 0 || (byte)type >= m_characterDataList.Count)
			{
				return null;
			}

			return m_characterDataList[(byte)type];
		}

		/// <summary>
		/// Writes each entry in list order with no count in front, so the reader must hold the same
		/// number of entries.
		/// </summary>
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			foreach (CharacterData cell in m_characterDataList)
			{
				cell.WriteToPacket(packet);
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			foreach (CharacterData cell in m_characterDataList)
			{
				cell.ReadFromPacket(packet);
			}
		}
	}
}
