/*
 * Declares four internal ability classes, each with only an empty constructor.
 */
namespace GameServer
{
	class AbilitiesInfo
	{
		public AbilitiesInfo()
		{

		}
	}

	class AbilityInfo
	{
		public AbilityInfo()
		{

		}
	}

	class AbilitiesData
	{
		public AbilitiesData()
		{

		}
	}

	class AbilityData
	{
		public AbilityData()
		{

		}
	}
}
