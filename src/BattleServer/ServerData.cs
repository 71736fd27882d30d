/*
 * Holds a single server data object, built on the first read of Instance because the constructor
 * is protected; Create does nothing.
 */
namespace BattleServer
{
	/// <summary>
	/// サーバーデータ
	/// </summary>
	public class ServerData
	{
		protected ServerData()
		{	
		}
		
		/// <summary>
		/// 生成
		/// </summary>
		public void Create()
		{
		}
		
		private static ServerData m_instance = null;
		public static ServerData Instance
		{
			get
			{
				if ( m_instance == null ) {
					m_instance = new ServerData();
				}
				return m_instance;
			}
		}
	}
}
