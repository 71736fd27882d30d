/*
 * Tracks one player's in-match state on top of the shared user profile: team, room slot, AI flag,
 * money that grows each tick, its upgrade level, and a bomb cooldown. Update adds income from the
 * per-second rate and clamps it to the level's cap. SetMoneyLevel is the only place that maps a
 * level to that rate and cap. UpgradeMoneyLevel checks the cooldown, then the price through
 * DecreaseMoney, before raising the level. All times are game seconds passed in by the caller, and
 * ResetGame must run before a match so the timers start far in the past.
 */
namespace BattleServer
{
	public class GamePlayerInfo : UserInfo
	{
		/// <summary>
		/// The constructor can stay empty because the UserInfo constructor calls the virtual Init,
		/// which runs the override below.
		/// </summary>
		public GamePlayerInfo()
		{
		}

		public byte								m_team				{ get; protected set; }
		public byte								m_roomSlot			{ get; protected set; }
		public bool								m_ai				{ get; protected set; }

		public float							m_money				{ get; protected set; }
		public float							m_maxMoney			{ get; protected set; }
		public byte								m_moneyLevel		{ get; protected set; }	// 돈 업글 레벨
		public float							m_increaseMoneyPerSecond	{ get; protected set; }

		public float							m_bombCoolTime		{ get; protected set; }
		public float							m_lastBombTime		{ get; protected set; }

		public float							m_lastUpgradeMoneyTime	{ get; protected set; }

		public override void Init()
		{
			base.Init();

			this.m_team							= 0;
			this.m_roomSlot						= 0;

			// The bomb cooldown is set only here, so ResetGame keeps whatever value is current.
			this.m_bombCoolTime					= 600f;
			this.m_ai							= false;

			ResetGame();
		}

		public void ResetGame()
		{
			SetMoneyLevel(1);
			this.m_money						= 0;
			// Starting at -1000 puts the last use far back, so UseBomb at time 0 passes: 0 is not
			// below -1000 + 600.
			this.m_lastBombTime					= -1000f;

			// For the same reason, -1000 keeps both the 10-second income pause and the upgrade
			// cooldown from blocking at match start.
			this.m_lastUpgradeMoneyTime			= -1000;
		}

		public void Update(float deltaTime, float time)
		{
			if (time < this.m_lastUpgradeMoneyTime + 10f)	// 업글 직후엔 증가하지 않도록
			{
				return;
			}

			// Example at level 1: 30 per second over a 0.1-second tick adds 3, so from zero the
			// 300 cap is reached after 10 seconds.
			this.m_money						+= this.m_increaseMoneyPerSecond * deltaTime;
			if (this.m_money > this.m_maxMoney)
			{
				this.m_money					= this.m_maxMoney;
			}
		}

		/// <summary>
		/// Fails and leaves the balance unchanged when it is short; the int price is compared
		/// against the float balance.
		/// </summary>
		public bool DecreaseMoney(int money)
		{
			if (this.m_money < money)
			{
				return false;
			}

			this.m_money						-= money;
			return true;
		}

		public int GetUpgradeMoneyLevelPrice()
		{
			// Prices key on the next level, so at level 1 the upgrade to level 2 costs 200; past
			// level 6 it returns 0.
			switch (this.m_moneyLevel + 1)
			{
			case 2:
				return 200;
			case 3:
				return 300;
			case 4:
				return 400;
			case 5:
				return 500;
			case 6:
				return 600;
			}

			return 0;
		}

		public float GetUpgradeMoneyCoolTime()
		{
			// Cooldown for reaching the next level, counted from the previous upgrade time; past
			// level 6 it returns 100.
			switch (this.m_moneyLevel + 1)
			{
			case 2:
				return 10;
			case 3:
				return 20;
			case 4:
				return 25;
			case 5:
				return 30;
			case 6:
				return 30;
			}

			return 100;
		}

		public bool UpgradeMoneyLevel(float time)
		{
			// Level 6 is the highest level that SetMoneyLevel maps.
			if (this.m_moneyLevel >= 6)
			{
				return false;
			}

			if (time < this.m_lastUpgradeMoneyTime + GetUpgradeMoneyCoolTime())
			{
				return false;
			}

			// Money is taken only after the level and cooldown checks pass, so a refused upgrade
			// costs nothing.
			if (DecreaseMoney(GetUpgradeMoneyLevelPrice()) == false)
			{
				return false;
			}

			// The pre-increment raises the level before SetMoneyLevel reloads the rate and cap for
			// it.
			SetMoneyLevel(++this.m_moneyLevel);

			this.m_lastUpgradeMoneyTime			= time;

			return true;
		}

		public void SetMoneyLevel(byte level)
		{
			this.m_moneyLevel = level;

			// Levels outside 1–6 leave the rate and cap unchanged.
			switch (this.m_moneyLevel)
			{
			case 1:
				this.m_increaseMoneyPerSecond = 30;
				this.m_maxMoney = 300;
				break;
			case 2:
				this.m_increaseMoneyPerSecond = 35;
				this.m_maxMoney = 700;
				break;
			case 3:
				this.m_increaseMoneyPerSecond = 50;
				this.m_maxMoney = 1000;
				break;
			case 4:
				this.m_increaseMoneyPerSecond = 70;
				this.m_maxMoney = 1500;
				break;
			case 5:
				this.m_increaseMoneyPerSecond = 90;
				this.m_maxMoney = 3000;
				break;
			case 6:
				this.m_increaseMoneyPerSecond = 120;
				this.m_maxMoney = 5000;
				break;
			}
		}

		public bool UseBomb(float time)
		{
			if (time < this.m_lastBombTime + this.m_bombCoolTime)
			{
				return false;
			}

			this.m_lastBombTime					= time;
			return true;
		}

		public void SetInfo(System.Guid guid, string id, string nickname, byte level, long maxGamePoint)
		{
			lock(this.m_asyncObject)
			{
				this.m_id								= id;
				this.m_nickname							= nickname;
				this.m_level							= level;
			}
		}

		public void SetTeam(byte team)
		{
			this.m_team							= team;
		}

		public void SetRoomSlot(byte roomSlot)
		{
			this.m_roomSlot							= roomSlot;
		}

		public void SetAI(bool ai)
		{
			this.m_ai							= ai;
		}

		/// <summary>
		/// Fields follow the base fields in a fixed order that ReadFromPacket reads back the same
		/// way; the bomb and upgrade timers are not sent.
		/// </summary>
		public override void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock (m_asyncObject)
			{
				base.WriteToPacket(packet);

				packet.Write(this.m_team);
				packet.Write(this.m_roomSlot);
				packet.Write(this.m_ai);

				packet.Write(this.m_money);
				packet.Write(this.m_maxMoney);

				packet.Write(this.m_moneyLevel);
				packet.Write(this.m_increaseMoneyPerSecond);
			}
		}

		public override void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				base.ReadFromPacket(packet);

				this.m_team = packet.ReadByte();
				this.m_roomSlot = packet.ReadByte();
				this.m_ai = packet.ReadBoolean();

				this.m_money = packet.ReadFloat();
				this.m_maxMoney = packet.ReadFloat();
				this.m_moneyLevel = packet.ReadByte();
				this.m_increaseMoneyPerSecond = packet.ReadFloat();
			}
		}
	}
}
