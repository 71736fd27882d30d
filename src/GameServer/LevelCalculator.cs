/*
 * Turns experience into levels through a table of cumulative thresholds, built once per instance.
 * Derived classes supply only the maximum level and the threshold formula. The base constructor
 * fills the table, setting levels 0 and 1 to zero and each level from 2 to the maximum from the
 * formula. The other methods read that table to map experience to a level, a level to its
 * threshold, and experience to progress within the current level.
 */
using System.Collections.Generic;


namespace GameServer
{
	public class CharacterLevelCalculator : LevelCalculator
	{
		public CharacterLevelCalculator() 
		{
			
		}
		protected override int GetMaxLevel()
		{
			return 10;
		}
		protected override long GenerateExperienceFromLevel(int level)
		{
			// Threshold for reaching a level. Example: level 2 gives 100 + 1*1*0.8*1000 = 900, and
			// level 3 gives 100 + 4*1.2*1000 = 4900.
			return (long)(100 + (level - 1) * (level - 1) * (level * 0.4) * 1000);
		}
	}
	
	public abstract class LevelCalculator
	{
		List<long> m_experiencePerLevel;

		#region vitual
		protected abstract int GetMaxLevel();

		protected abstract long GenerateExperienceFromLevel(int level);
		#endregion

		#region Protected
		protected LevelCalculator()
		{
			// The table is built in the base constructor, which calls the overrides before any
			// derived constructor body runs, so the overrides must not rely on derived instance
			// state.
			GenerateLevelFromExperience();
		}
		#endregion

		#region Public
		public void Create()
		{
		}

		// 경험치로 레벨 생성
		public void GenerateLevelFromExperience()
		{
			if (m_experiencePerLevel != null)
			{
				return; //이미 생성하였음
			}

			int level = 0;
			// The index is the level, so the list holds the maximum level plus 1 entries.
			m_experiencePerLevel = new List<long>(GetMaxLevel() + 1);
			for (level = 0; level <= GetMaxLevel(); ++level)
			{
				if (level < 2)
				{
					m_experiencePerLevel.Add(0); // 1까지 경험치가 다르게 세팅
				}
				else
				{
					m_experiencePerLevel.Add( GenerateExperienceFromLevel(level) );
				}
			}
		}

		public int GetLevelFromExperience(long experience)
		{
			int level = 0;
			for (level = 1; level <= GetMaxLevel(); ++level)
			{
				// Returns the highest level whose threshold is not above experience. Example with
				// the character table: 900 is not below 900 but is below 4900, so the result is 2.
				// Anything at or above the top threshold returns the maximum level.
				if (experience < m_experiencePerLevel[level])
				{
					return level - 1;
				}
			}

			return GetMaxLevel();
		}

		public long GetExperienceFromLevel(int level)
		{
			// Levels outside 0 to the maximum return 0 rather than throwing.
			if (level < 0 || level > GetMaxLevel())
			{
				return 0;
			}

			return m_experiencePerLevel[level];
		}

		public long GetMaxExperience()
		{
			return GetExperienceFromLevel(GetMaxLevel());
		}

		public float GetExperiencePersent(int experience)
		{
			float persent = 0f;
			// Gives the fraction of the way from the previous threshold to the first one above
			// experience. Example with the character table: 2900 lies between 900 and 4900, giving
			// 2000 / 4000 = 0.5. At or above the top threshold no entry matches and 0 is returned.
			for(int i = 0; i < m_experiencePerLevel.Count; ++i)
			{
				// 현재 레벨을 판정하여 % 값을 리턴
				if(experience < m_experiencePerLevel[i])
				{
					long gap = m_experiencePerLevel[i] - m_experiencePerLevel[i - 1]; 
					// Guards the division when two neighboring thresholds are equal.
					if(gap == 0)
					{
						gap = 1;
					}
					persent = (float)(experience - m_experiencePerLevel[i - 1]) / gap;
					break;
				}
			}

			return persent;
		}
		#endregion
	}
	
	public class PetLevelCalculator : LevelCalculator
	{
		public PetLevelCalculator() 
		{
		}
		protected override int GetMaxLevel()
		{
			return 10;
		}
		protected override long GenerateExperienceFromLevel(int level)
		{
			return (long)(100 + (level - 1) * (level - 1) * (level * 0.4) * 1000);
		}
	}
	
	public class UserLevelCalculator : LevelCalculator
	{
		public UserLevelCalculator() 
		{
		}
		protected override int GetMaxLevel()
		{
			return 60;
		}
		protected override long GenerateExperienceFromLevel(int level)
		{
			// Example: level 2 gives 100 + 1*1.6*500 = 900.
			return (long)(100 + (level - 1) * (level * 0.8) * 500);
		}
	}
}
