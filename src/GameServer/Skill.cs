/*
 * Declares five internal classes for skill data, skill sets, a deck and per-user skill state; each
 * has only an empty constructor and holds no state.
 */
using VallaDor;

namespace GameServer
{
//-------------------------------------------//
// 서버에서 사용할 스킬 데이타               //
//-------------------------------------------//
class SkillData
{
	public SkillData()
	{
	}
}

class SkillsData
{
	public SkillsData()
	{
	}
}

class SkillDeck
{
	public SkillDeck()
	{
	}
}

//-------------------------------------------//
// 유저가 보유한 스킬 정보                   //
//-------------------------------------------//
class SkillInfo
{
	public SkillInfo()
	{
	}
}

class SkillsInfo
{
	public SkillsInfo()
	{
	}
}
} // namespace
