/*
 * Carries one skill's definition and serializes it: id, texts, price kind, cooldowns, and physical
 * and magical attack values with their growth factors. WriteToPacket and ReadFromPacket handle the
 * same eleven fields in the same order, so a new field must be added at the same place in both.
 */
using EveCommon;
using VallaDor;

namespace GameServer
{
   public class HeroSkillData : IPacketSerialize
   {
      /// <summary>
      /// HeroData passes the slot index here; every other field stays at its default, null strings
      /// and zeros, until ReadFromPacket fills it.
      /// </summary>
      public HeroSkillData(byte id)
      {
         m_id = id;
      }

      //데이터
      public byte m_id { get; protected set; }          //스킬식별ID(0:패시브, 1:스킬1, 2:스킬2, 3:RP스킬, 4:소환사 스킬1, 5:소환사 스킬2)

      public string m_name { get; protected set; }      //스킬이름
      public string m_description { get; protected set; }  //스킬설명
      public byte m_price_id { get; protected set; }       //0:IP가격, 1:RP가격
      public float m_init_cool_time { get; protected set; }     //초기 쿨타임(초)
      public float m_cool_time { get; protected set; }      //쿨타임(초)
      public float m_cool_time_factor { get; protected set; }     //증가치
      public uint m_phy_att { get; protected set; }        //물리(남성)공격
      public float m_phy_att_factor { get; protected set; }    //물리(남성)공격 증가치
      public uint m_mag_att { get; protected set; }        //마법(여성)공격
      public float m_mag_att_factor { get; protected set; }    //마법(여성)공격 증가치

      public void WriteToPacket(SendPacket packet)
      {
         packet.Write(m_id);
         packet.Write(m_name);
         packet.Write(m_description);
         packet.Write(m_price_id);
         packet.Write(m_init_cool_time);
         packet.Write(m_cool_time);
         packet.Write(m_cool_time_factor);
         packet.Write(m_phy_att);
         packet.Write(m_phy_att_factor);
         packet.Write(m_mag_att);
         packet.Write(m_mag_att_factor);
      }

      public void ReadFromPacket(ReceivePacket packet)
      {
         // Unlike HeroData, the id travels in the packet and overwrites the value given to the
         // constructor.
         m_id = packet.ReadByte();
         m_name = packet.ReadString();
         m_description = packet.ReadString();
         m_price_id = packet.ReadByte();
         m_init_cool_time = packet.ReadFloat();
         m_cool_time = packet.ReadFloat();
         m_cool_time_factor = packet.ReadFloat();
         m_phy_att = packet.ReadUInt32();
         m_phy_att_factor = packet.ReadFloat();
         m_mag_att = packet.ReadUInt32();
         m_mag_att_factor = packet.ReadFloat();
      }
   }
}
