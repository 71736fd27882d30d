/*
 * Holds one game unit's static definition and moves it to and from packets: identity, prices,
 * flags, base abilities and six skill slots. The constructor builds the ability object and the
 * skill slots, and SetInfo then fills the identity fields. WriteToPacket and ReadFromPacket must
 * keep the same field order. The hero id is written here, but HerosData reads it before calling
 * ReadFromPacket. GetHashCode combines the numeric fields and the ability, and HerosData sums
 * these per-unit hashes to tell whether its data has changed.
 */
using EveCommon;
using VallaDor;

namespace GameServer
{
   [AttrDBTable("hero_data", new string[] { "hero_id" })]
   public class HeroData : IPacketSerialize
   {
      // The byte-backed unit category, set only through SetInfo; neither packet method writes or
      // reads it.
      public enum UseType:byte
      {
         Hero = 0,            //일반 영웅
         Minion,              //미니언
         Turret,              //타워
         Monster,             //몬스터
      }

      [AttrDBField]
      public ushort m_hero_id { get; protected set; }           //영웅식별ID
      public string m_name { get; protected set; }              //영웅이름
      public string m_description { get; protected set; }       //영웅설명
      public UseType m_use_type { get;  protected set; }          //hero, minion, turret, monster
      [AttrDBField]
      public uint m_ip_price { get;  protected set; }            //IP 가격
      [AttrDBField]
      public uint m_rp_price { get;  protected set; }            //RP 가격
      [AttrDBField]
      public byte m_enable { get;  protected set; }             //영웅사용가능여부(0:사용불가, 1:사용가능)
      [AttrDBField]
      public byte m_sale { get;  protected set; }               //판매여부(0:판매안함, 1:판매중)
      public string m_resource_name { get; protected set; }

      public HeroAbilityData m_ability { get; protected set; }             //영웅 능력치
      public HeroSkillData[] m_skillData { get;  protected set; }          //스킬 데이터

      #region 생성자, 초기화
      public HeroData()
      {
         m_ability = new HeroAbilityData();
         // Slot indexes 0 to 5 match the skill ids given to each HeroSkillData, so GetSkillData
         // can index by skill id.
         m_skillData = new HeroSkillData[6];
         for (byte i = 0; i < m_skillData.Length; ++i)
         {
            m_skillData[i] = new HeroSkillData(i);
         }
      }

      public void SetInfo(ushort hero_id, string name, string description, UseType useType, uint ip_price, uint rp_price, byte enable, byte sale, string resource_name)
      {
         m_hero_id = hero_id;
         m_name = name;
         m_description = description;
         m_use_type = useType;
         m_ip_price = ip_price;
         m_rp_price = rp_price;
         m_enable = enable;
         m_sale = sale;
         m_resource_name = resource_name;
      }
      #endregion

      public HeroAbilityData GetAbility()
      {
         return m_ability;
      }

      public HeroSkillData GetSkillData(byte skillID)
      {
         // Ids of 6 or more fall outside the array and throw IndexOutOfRangeException.
         return m_skillData[skillID];
      }

      public override int GetHashCode()
      {
         // Name, description, resource name and skill data are left out, so changing only those
         // leaves the hash unchanged.
         int hash = 0;
         hash += m_hero_id.GetHashCode();
         hash += m_use_type.GetHashCode();
         hash += m_ip_price.GetHashCode();
         hash += m_rp_price.GetHashCode();
         hash += m_enable.GetHashCode();
         hash += m_sale.GetHashCode();
         hash += m_ability.GetHashCode();

         return hash;
      }

      public void WriteToPacket(SendPacket packet)
      {
         // The id goes first so the receiving HerosData can read it, choose or create the entry,
         // and only then hand the packet over.
         packet.Write(m_hero_id);
         packet.Write(m_name);
         packet.Write(m_description);
         packet.Write(m_ip_price);
         packet.Write(m_rp_price);
         packet.Write(m_enable);
         packet.Write(m_sale);
         packet.Write(m_resource_name);
      }

      public void ReadFromPacket(ReceivePacket packet)
      {
         // Starts at the name because the caller has already consumed the id; the use type is not
         // read, so an existing entry keeps its own.
         m_name = packet.ReadString();
         m_description = packet.ReadString();
         m_ip_price = packet.ReadUInt32();
         m_rp_price = packet.ReadUInt32();
         m_enable = packet.ReadByte();
         m_sale = packet.ReadByte();
         m_resource_name = packet.ReadString();
      }
   }
}
