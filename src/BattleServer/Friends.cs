/*
 * Holds a player's friends and moves them across the network. FriendInfo extends UserInfo with
 * heart and last-use times, and writes the base fields plus the heart time under its lock; the
 * last-use time is not sent. Friends.Write sends the total and up to fifty entries from an offset
 * the caller keeps, advancing it and returning true while more remain, so the caller repeats with
 * new packets until it gets false. Read takes both counts and appends the entries, so one list is
 * rebuilt from several packets.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using VallaDor;

namespace BattleServer
{
	/// <summary>
	/// ユーザー情報
	/// </summary>
	public class FriendInfo : UserInfo
	{
		/// <summary>
		/// 最終ハートを貰った時間
		/// </summary>
		public DateTime m_lastHeartDateTime { get; protected set; }

		/// <summary>
		/// 最終ログイン時間
		/// </summary>
		public DateTime m_lastUseDateTime { get; protected set; }

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Init()
		{
			base.Init();
		}

		/// <summary>
		/// 情報を設定する
		/// </summary>
		/// <param name="userIndex">ユーザーインデックス</param>
		/// <param name="id">プレイヤー情報</param>
		/// <param name="nickname">ニックネーム</param>
		/// <param name="level">レベル</param>
		/// <param name="lastHeartDateTime">最終ハートを貰った時間</param>
		/// <param name="lastUseDateTime">最終ログイン時間</param>
		public void SetInfo( int userIndex, string id, string nickname, byte level, DateTime lastHeartDateTime, DateTime lastUseDateTime )
		{
			// All six fields change under one lock, so WriteToPacket, which takes the same lock,
			// sees either every old value or every new one.
			lock ( m_asyncObject ) {
				m_userIndex = userIndex;
				m_id = id;
				m_nickname = nickname;
				m_level = level;
				m_lastHeartDateTime = lastHeartDateTime;
				m_lastUseDateTime = lastUseDateTime;
			}
		}

		/// <summary>
		/// パケットに書き込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public override void WriteToPacket( SendPacket packet )
		{
			lock ( m_asyncObject ) {
				base.WriteToPacket( packet );
				// The heart time comes after the base fields and ReadFromPacket reads it back at
				// the same position, so both methods must change together.
				packet.Write( m_lastHeartDateTime );
			}
		}

		/// <summary>
		/// パケットから読み込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public override void ReadFromPacket( ReceivePacket packet )
		{
			lock ( m_asyncObject ) {
				base.ReadFromPacket( packet );
				m_lastHeartDateTime = packet.ReadDateTime();
			}
		}
	}

	/// <summary>
	/// フレンド
	/// </summary>
	public class Friends
	{
		/// <summary>
		/// アクセス管理オブジェクト
		/// </summary>
		object							m_asyncObject;

		/// <summary>
		/// フレンドリスト
		/// </summary>
		public List<FriendInfo>			m_friendList	{ get; protected set; }
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Friends()
		{
			m_asyncObject = new object();
			// The capacity of 100 only presizes the list; it does not limit the number of friends.
			m_friendList = new List<FriendInfo>( 100 );
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
			lock ( m_asyncObject ) {
				m_friendList.Clear();
			}
		}

		/// <summary>
		/// パケットに書き込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public bool Write( SendPacket packet, ref int friendOffset )
		{
			// 1パケットで最大50ユーザーまで送る
			int				size = m_friendList.Count;
			// With 120 friends and offset 100, count is 20; at offset 0 it is capped to 50, the
			// same bound the loop below uses.
			int				count = size - friendOffset;

			if ( count > 50 ) {
				count = 50;
			}

			// 総数と今回送る数
			packet.Write( (ushort)size );
			packet.Write( (ushort)count );

			// Once the offset has reached the total, the packet carries only the two counts, with
			// zero entries, and the offset stays unchanged.
			if ( count <= 0 ) {
				return false;
			}

			int		left = friendOffset;
			int		right = friendOffset + 50;
			if ( right > size ) {
				right = size;
			}

			for ( ; left < right; left++ ) {
				m_friendList[left].WriteToPacket( packet );
			}

			// The offset now points just past the last entry sent; for 120 friends it goes 0, 50,
			// 100, 120 over three calls, which return true, true and false.
			friendOffset = left;

			if ( size == left ) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// パケットから読み込む
		/// </summary>
		/// <param name="packet">パケット</param>
		public void Read( ReceivePacket packet )
		{
			int		size = packet.ReadUInt16();
			int		count = packet.ReadUInt16();

			// The total is read only to step past it, and count alone drives the loop; entries are
			// appended, never replaced, and clearing is left to Init.
			for ( int i = 0; i < count; i++ ) {
				FriendInfo		info = new FriendInfo();
				info.ReadFromPacket( packet );
				m_friendList.Add( info );
			}
		}
	}
}
