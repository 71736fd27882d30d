/*
 * Holds user profile data sent over the network. UserInfo is the abstract base with index, id,
 * nickname, level and a lock object, and PlayerInfo adds experience and coin balances. Each
 * subclass writes and reads the base fields first, then its own fields in the same order on both
 * sides, so each class's two methods must stay mirrored.
 */
namespace BattleServer
{
	public class PlayerInfo : UserInfo
	{
		public PlayerInfo()
		{
			// UserInfo's constructor already calls the virtual Init, so this runs it a second time
			// on the fully built object.
			Init();
		}

		public int								m_experience		{ get; protected set; }
		public long								m_goldCoin			{ get; protected set; }
		public long								m_silverCoin		{ get; protected set; }
		public int								m_cash				{ get; protected set; }

		public override void Init()
		{
			base.Init();

			this.m_experience					= 0;
			this.m_goldCoin						= 0;
			this.m_silverCoin					= 0;
			this.m_cash							= 0;
		}

		public void SetInfo(string nickname, byte level, int experience, int cash, long goldCoin, long silverCoin)
		{
			this.m_nickname = nickname;
			this.m_level = level;
			this.m_experience = experience;
			this.m_goldCoin = goldCoin;
			this.m_silverCoin = silverCoin;
			this.m_cash = cash;
		}

		/// <summary>
		/// Sends experience, gold and silver after the base fields; ReadFromPacket reads the same
		/// three in this order.
		/// </summary>
		public override void WriteToPacket(VallaDor.SendPacket packet)
		{
			base.WriteToPacket(packet);

			packet.Write(this.m_experience);
			packet.Write(this.m_goldCoin);
			packet.Write(this.m_silverCoin);
		}

		public override void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			base.ReadFromPacket(packet);

			this.m_experience = packet.ReadInt32();
			this.m_goldCoin = packet.ReadInt64();
			this.m_silverCoin = packet.ReadInt64();
		}
	}

	public abstract class UserInfo : VallaDor.IPacketSerialize
	{
		/// <summary>
		/// Guards the setters. The base WriteToPacket and ReadFromPacket take no lock, so a
		/// subclass that wants them atomic wraps the call, as GamePlayerInfo does.
		/// </summary>
		protected object					m_asyncObject;

		public UserInfo()
		{
			this.m_asyncObject				= new object();

			// Calling the virtual Init here runs the most derived override before that subclass's
			// constructor body.
			Init();
		}

		public int							m_userIndex			{ get; protected set; }
		public string						m_id				{ get; protected set; }
		public string						m_nickname			{ get; protected set; }
		public byte						m_level				{ get; protected set; }

		public virtual void					Init()
		{
			this.m_userIndex				= 0;
			this.m_id						= string.Empty;
			this.m_nickname					= string.Empty;
			this.m_level					= 1;
		}

		public void							SetUserIndex(int userIndex)
		{
			lock(this.m_asyncObject)
			{
				this.m_userIndex			= userIndex;
			}
		}

		public void							SetID(string id)
		{
			lock(this.m_asyncObject)
			{
				this.m_id					= id;
			}
		}

		/// <summary>
		/// Order is index, id, nickname, level, and ReadFromPacket reads them back in exactly this
		/// order.
		/// </summary>
		public virtual void					WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(this.m_userIndex);
			packet.Write(this.m_id);
			packet.Write(this.m_nickname);
			packet.Write(this.m_level);
		}


		public virtual void					ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			this.m_userIndex				= packet.ReadInt32();
			this.m_id						= packet.ReadString();
			this.m_nickname					= packet.ReadString();
			this.m_level					= packet.ReadByte();
		}
	}
}
