/*
 * Lazily created singleton that builds every game data table on first access to Instance. Some
 * tables get Create called in the constructor, and the others are only constructed. Missions reads
 * m_missionsData from here, so first use of either creates all tables.
 */
using System;
using VallaDor;

namespace GameServer
{
public class ServerData
{
	//==============================
	// Variables
	#region VARIABLES
	private static ServerData	m_instance = null;
	#endregion

	//==============================
	// Properties
	#region PROPERTIES
	public CharactersData m_charactersData	{ get; protected set; }
	public ItemsData m_itemsData			{ get; protected set; }
	public HerosData m_herosData			{ get; protected set; }
	public DungeonsData m_dungeonsData		{ get; protected set; }
	public BuffsData m_buffsData			{ get; protected set; }
	public MissionsData m_missionsData		{ get; protected set; }
	public HerosChat m_herosChat			{ get; protected set; }
	public GameItemsData m_gameItemsData	{ get; protected set; }
	#endregion

	//==============================
	// Methods
	#region METHODS
	protected ServerData()
	{
		m_charactersData = new CharactersData();
		m_itemsData = new ItemsData();
		m_itemsData.Create();
		m_herosData = new HerosData();
		m_herosData.Create();
		m_dungeonsData = new DungeonsData();
		m_dungeonsData.Create();
		m_buffsData = new BuffsData();
		m_missionsData = new MissionsData();
		m_herosChat = new HerosChat();
		m_gameItemsData = new GameItemsData();
		m_gameItemsData.Create();
	}

	/// <summary>
	/// Static wrapper over ServerTime.GetTime, usable without creating the singleton.
	/// </summary>
	public static DateTime GetTime()
	{
		return ( ServerTime.GetTime() );
	}

	/// <summary>
	/// Does nothing; all setup happens in the constructor.
	/// </summary>
	public void Create()
	{
	}

	public static ServerData Instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new ServerData();
			return m_instance;
		}
	}
	#endregion
}
}
