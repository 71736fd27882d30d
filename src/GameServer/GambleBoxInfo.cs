using System;
using System.Linq;
using VallaDor;

namespace GameServer
{
	/// <summary>
	/// 가챠 정보.
	/// </summary>
	public class GambleBoxInfo : IPacketSerialize
	{
		/// <summary>
		/// 박스의 상태 정보
		/// </summary>
		public class BoxInfo
		{
			/// <summary>
			/// 이 가챠를 몇 번 돌렸는지 저장
			/// </summary>
			public byte m_count;

			/// <summary>
			/// 이 가챠를 마지막으로 돌린 시간.
			/// </summary>
			public DateTime m_datetime;

			public BoxInfo()
			{
			}

			public void Init()
			{
				m_count = 0;
				m_datetime = new DateTime( 2000, 1, 1 );
			}
		} // class BoxInfo

		public enum Type : byte
		{
			Normal,		// 기본 코인 가챠.
			Special,	// 스페셜 가챠.
			Max,		// 가챠의 최대 수
		}

		protected object m_asyncObject;

		private BoxInfo[] m_boxInfo;


		public GambleBoxInfo()
		{
			m_asyncObject = new object();

			m_boxInfo = new BoxInfo[ ( int )Type.Max ];
			for (int i = 0; i < ( int )Type.Max; i++) {
				m_boxInfo[i] = new BoxInfo();
			}

			Init();
		}

		public virtual void Init()
		{
			lock (m_asyncObject) {
				for (int i = 0; i < ( int )Type.Max; i++) {
					m_boxInfo[i].Init();
				}
			}
		}

		/// <summary>
		/// 가챠를 한 번 돌렸을 경우 호출해 주는 함수
		/// 한 번 돌리면 횟수와 입장 시간을 저장.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>true = 획득 성공, false = 획득 실패</returns>
		public bool SetGamble( Type type )
		{
			if (!IsPossible( type )) {
				return false;
			}

			BoxInfo boxInfo = GetBoxInfo( type );
			if (boxInfo == null) {
				return false;
			}

			boxInfo.m_count++;
			boxInfo.m_datetime = ServerTime.GetTime();

			return true;
		}

		/// <summary>
		/// 해당 가챠 타입에 대한 박스 정보를 가져온다.
		/// </summary>
		/// <param name="type">가챠의 타입.</param>
		/// <returns>박스 정보</returns>
		public BoxInfo GetBoxInfo(Type type)
		{
			return m_boxInfo[( int )type];
		}

		/// <summary>
		/// 입장한 횟수를 가져온다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns></returns>
		public int GetCount( Type type )
		{
			BoxInfo boxInfo = GetBoxInfo( type );
			return boxInfo.m_count;
		}

		/// <summary>
		/// 남은 가챠 횟수를 가져온다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>남은 가챠 횟수</returns>
		public int GetRemainCount( Type type )
		{
			BoxInfo boxInfo = GetBoxInfo( type );

			// 가챠의 최대 회수를 가져온다.
			int maxCount = GetMaxCount( type );

			// 입장 횟수가 최대 횟수를 넘겼으면 0 리턴.
			if (boxInfo.m_count >= maxCount) {
				return 0;
			}

			// 남아있는 입장 횟수를 리턴.
			return ( maxCount - boxInfo.m_count );
		}

		/// <summary>
		/// 초기화까지 남은 시간을 가져온다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>초기화까지 남은 시간</returns>
		public TimeSpan GetRemainTime(Type type)
		{
			BoxInfo boxInfo = GetBoxInfo( type );

			// 가챠의 초기화되는 주기를 가져온다.
			TimeSpan cycleTime = GetCycleTime( type );

			// 현재 시간을 가져온다.
			DateTime now = ServerTime.GetTime();

			// 초기화되는 시간이 지났으면 0 리턴
			if (boxInfo.m_datetime + cycleTime <= now) {
				return TimeSpan.Zero;
			}

			// 초기화되는 까지 남아있는 시간을 리턴.
			return ( boxInfo.m_datetime + cycleTime - now );
		}

		/// <summary>
		/// 해당 가챠를 돌 수 있는지 검사합니다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>true = 돌 수 있음, false = 돌 수 없음</returns>
		public bool IsPossible( Type type )
		{
			if (GetRemainCount( type ) <= 0) {
				return false;
			}

			TimeSpan time = GetRemainTime( type );
			if (time != TimeSpan.Zero) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 가차의 최대 횟수를 가져옵니다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>가챠의 최대 횟수</returns>
		public static int GetMaxCount( Type type )
		{
			switch (type) {
				case Type.Normal:
					return 5;
				case Type.Special:
					return 1;
				default:
					return 0;
			}
		}

		/// <summary>
		/// 초기화 주기를 가져옵니다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>초기화 주기</returns>
		public static TimeSpan GetCycleTime( Type type )
		{
			switch (type) {
				case Type.Normal:
					return new TimeSpan( 0, 10, 0 );	// 10분.
				case Type.Special:
					return new TimeSpan( 48, 0, 0 );	// 48시간.
				default:
					return TimeSpan.Zero;
			}
		}

		/// <summary>
		/// 필요한 코인을 가져옵니다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>필요한 코인</returns>
		public static int GetCoinPrice( Type type )
		{
			switch (type) {
				case Type.Normal:
					return 10000;		// 10000원
				case Type.Special:
					return 0;
				default:
					return 9999999;
			}
		}

		/// <summary>
		/// 필요한 캐시(victory)를 가져옵니다.
		/// </summary>
		/// <param name="type">가챠의 타입</param>
		/// <returns>필요한 victory</returns>
		public static uint GetCashPrice( Type type )
		{
			switch (type) {
				case Type.Normal:
					return 0;
				case Type.Special:
					return 300;
				default:
					return 9999999;
			}
		}

		public virtual void WriteToPacket( SendPacket packet )
		{
			lock (m_asyncObject) {
				foreach (BoxInfo boxInfo in m_boxInfo) {
					packet.Write( boxInfo.m_count );
					packet.Write( boxInfo.m_datetime );
				}
			}
		}

		public virtual void ReadFromPacket( ReceivePacket packet )
		{
			lock (m_asyncObject) {
				foreach (BoxInfo boxInfo in m_boxInfo) {
					boxInfo.m_count = packet.ReadByte();
					boxInfo.m_datetime = packet.ReadDateTime();
				}
			}
		}
	} // class GambleBoxInfo
} // namespace GameServer
