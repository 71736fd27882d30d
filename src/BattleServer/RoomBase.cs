/*
 * Base for server rooms: holds a room index and a play state that starts at Blank, both settable
 * only from derived classes, plus a lock object for them to share; its packet read and write
 * methods do nothing, so each derived room serialises its own fields.
 */
using System.Net.Sockets;
using VallaDor;

namespace BattleServer
{
	/// <summary>
	/// ルームベース
	/// </summary>
	public abstract class RoomBase : IPacketSerialize
	{
		/// <summary>
		/// ステート
		/// </summary>
		public enum State : byte
		{ 
			Blank,							// 空
			Ready,							// 準備中
			Loading,						// ロード中
			Playing,						// プレイ中
		}

		/// <summary>
		/// ルームインデックス
		/// </summary>
		public int		m_roomIndex { get; protected set; }

		/// <summary>
		/// ステート
		/// </summary>
		public State	m_state { get; protected set; }

		/// <summary>
		/// 非同期オブジェクト
		/// </summary>
		protected object	m_asyncObject;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		protected RoomBase()
		{
			m_asyncObject	= new object();
			m_state			= State.Blank;
		}

		/// <summary>
		/// パケットに書き込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public virtual void WriteToPacket( SendPacket packet )
		{
		}

		/// <summary>
		/// パケットから読み込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public virtual void ReadFromPacket( ReceivePacket packet )
		{
		}
	}
}
