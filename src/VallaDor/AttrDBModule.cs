/*
 * Declares attributes that mark a class or struct as a database table with a name and key list,
 * and that mark fields or properties as columns. AttrDBTable.Initialize creates the table's field
 * and key lists once, guarded by a lock. AttrDBFieldInfo records one member and its column name
 * with any m_ prefix removed; IsKey uses the same conversion so member names line up with key
 * names. The file also declares an engine exception and an error record that reports a message
 * with a packet id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using EveManager;

namespace VallaDor
{
	[AttributeUsage(AttributeTargets.Property|AttributeTargets.Field, AllowMultiple=false)]
	public class AttrDBField : System.Attribute
	{
		public AttrDBField()
		{
		}
	}

	
	[AttributeUsage(AttributeTargets.Struct|AttributeTargets.Class, AllowMultiple=false)]
	public class AttrDBTable : System.Attribute
	{
		public bool	isInitialized = false;
		public String	name;
		public String[] keys;

		public List<AttrDBFieldInfo> m_fields = null;
		public List<AttrDBFieldInfo> m_keys = null;

		private object asyncObject = new object();
		
		public AttrDBTable(String name, params String[] keys)
		{
			this.name = name;
			this.keys = keys;
		}

		public String GetName()
		{
			return name;
		}

		/// <summary>
		/// Example: IsKey("m_id") converts to "id" and matches a key "id". The keys array must be
		/// non-null.
		/// </summary>
		public bool IsKey(String name)
		{
			String convertName = AttrDBFieldInfo.ConvertString(name);
			foreach(String key in keys)
			{
				if(key == convertName)
				{
					return true;
				}
			}
			return false;
		}
		
		public void Initialize(Type type)
		{
			// The unlocked check skips the lock once the table is set up. The check inside the
			// lock stops a thread that waited on the lock from rebuilding the lists.
			if(isInitialized) return;

			lock(asyncObject) 
			{
				if(isInitialized)
					return;

				m_fields = new List<AttrDBFieldInfo>();
				m_keys = new List<AttrDBFieldInfo>();

				PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

				isInitialized = true;
			}
		}
		
		public class AttrDBFieldInfo
		{
			public AttrDBFieldInfo(MemberInfo info, bool isKey, bool isArray)
			{
				m_fieldInfo = info;
				m_isKey = isKey;
				m_isArray = isArray;
				m_name = ConvertString(info.Name);
			}
			
			public MemberInfo	m_fieldInfo		{get;protected set;}
			public bool			m_isKey			{get;protected set;}
			public bool			m_isArray		{get;protected set;}
			public String		m_name			{get;protected set;}

			/// <summary>
			/// Example: "m_hp" becomes "hp". Names of two characters or fewer, and names without
			/// the prefix, come back unchanged.
			/// </summary>
			public static String ConvertString(String name)
			{
				if(name.Length <= 2)
					return name;
				
				String convertName = name;
				if(convertName.Substring(0, 2) == "m_")
					convertName = convertName.Substring(2, name.Length - 2);
				return convertName;
			}
			
			public String GetName()
			{
				return m_name;
			}

			public object GetValue(object obj)
			{
				return null;
			}
			
			public void SetValue(object obj, object value)
			{
			}
		}
	}

	class EngineException : System.Exception
	{
		String m_message;

		public EngineException()
		{
		}
	}
	
	class PacketErrorInfo : IErrorInfo
	{
		private PacketErrorInfo(string message, Packet packet)
		{
			m_message = message;
			m_packet = packet;
		}

		public string GetErrorMessage()
		{
			// Example: message "bad size" with packet id 7 gives "bad size packet id:7".
			return m_message + " packet id:" + m_packet.GetID();
		}

		public string m_message;
		public Packet m_packet;
	}
}
