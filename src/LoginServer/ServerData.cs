/*
 * Lazily created singleton for the login server with no state; the constructor and Create do
 * nothing, so Instance only hands out one shared object.
 */
using VallaDor;

namespace LoginServer
{
public class ServerData
{
	//==============================
	// Variables
	#region VARIABLES
	private static ServerData	m_instance = null;
	#endregion

	//==============================
	// Methods
	#region METHODS
	protected ServerData()
	{
	}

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
