/*
 * Keeps a rolling chat log for each hero. HeroChat stores up to 30 messages in a linked list and,
 * under its lock, rebuilds one formatted string after every insert; only that string goes on the
 * wire. HerosChat creates one HeroChat for each id from 1 to 29 when it is built and looks them up
 * by id.
 */
namespace GameServer
{
	using System.Collections.Generic;

	public class HeroChat : VallaDor.IPacketSerialize
	{
		private object				m_asyncObject;
		private ushort				m_heroID;

		private LinkedList<ChatCell>	m_chatCellList;
		public string					m_chatString		{ get; protected set; }

		public HeroChat(ushort heroID)
		{
			this.m_asyncObject			= new object();

			this.m_chatCellList			= new LinkedList<ChatCell>();
            this.m_chatString           = string.Empty;
			this.m_heroID				= heroID;
		}

		public bool InsertChat(uint userIndex, string nickname, uint gamePoint, string chat)
		{
			ChatCell cell		= new ChatCell();

			cell.m_userindex	= userIndex;
			cell.m_nickname		= nickname;
			cell.m_gamePoint	= gamePoint;
			cell.m_chat			= chat;

			lock(this.m_asyncObject)
			{
				// At 30 entries the oldest message is dropped before the new one is added, so the
				// log never holds more than 30.
				if (this.m_chatCellList.Count >= 30)
				{
					this.m_chatCellList.RemoveFirst();
				}

				this.m_chatCellList.AddLast(cell);
				// Runs inside the lock so the string always matches the list.
				RebuildString();
			}

			return true;
		}

		private void RebuildString()
		{
			// Capacity assumes about 256 characters per message; the builder grows if a message is
			// longer.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(this.m_chatCellList.Count * 256);

			foreach (ChatCell cell in this.m_chatCellList)
			{
				// Every message starts with a newline, so the whole string begins with one; the
				// user index is stored in the cell but is not part of the text.
				stringBuilder.AppendFormat("\n[5555FF]{0}[-][55FF55]({1}점)[-] : {2}", cell.m_nickname, cell.m_gamePoint, cell.m_chat);
			}

			this.m_chatString		= stringBuilder.ToString();
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(this.m_chatString);
		}

		/// <summary>
		/// Reading replaces only the string and leaves the message list untouched.
		/// </summary>
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			this.m_chatString				= packet.ReadString();
		}

        public struct ChatCell
        {
            public uint m_userindex;
            public string m_nickname;
            public uint m_gamePoint;
            public string m_chat;
        }
    }

	public class HerosChat
	{
		private Dictionary<ushort, HeroChat>	m_heroChatMap;

		public HerosChat()
		{
			this.m_heroChatMap				= new Dictionary<ushort, HeroChat>();

			// Only ids 1 to 29 get an entry; id 0 and ids from 30 up have none.
			for (ushort i = 1; i < 30; ++i)
			{
				this.m_heroChatMap.Add(i, new HeroChat(i));
			}
		}

		/// <summary>
		/// Returns null for an id that has no entry.
		/// </summary>
		public HeroChat GetHeroChat(ushort heroID)
		{
			HeroChat chat		= null;
			if (this.m_heroChatMap.TryGetValue(heroID, out chat))
			{
				return chat;
			}

			return null;
		}
    }
}
