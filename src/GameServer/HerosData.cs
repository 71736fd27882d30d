using System;
using System.Collections.Generic;
using EveCommon;
using VallaDor;

namespace GameServer
{
   public class HerosData : IPacketSerialize
   {
      object m_asyncObject;
      public Dictionary<ushort, HeroData> m_heroDataList { get; protected set; }

      public int m_computedHashCode;

      public HerosData()
      {
         m_asyncObject = new object();
         m_heroDataList = new Dictionary<ushort, HeroData>();
      }

      #region 데이터 생성
      public void Create()
      {
         //사4
         HeroData hero = new HeroData();
         hero.SetInfo(1, "알리스타", "설명", HeroData.UseType.Hero, 11000, 0, 0, 0, "Alistar");
         hero.m_ability.m_max_hp                 = 442;           //기본 체력
         hero.m_ability.m_max_hp_factor          = 102;           //Lvup
         hero.m_ability.m_hp_regen               = 7.25f;         //체력 재생
         hero.m_ability.m_hp_regen_factor        = 0.85f;         //Lvup
         hero.m_ability.m_max_mp                 = 215;           //기본 마나
         hero.m_ability.m_max_mp_factor          = 38;            //Lvup
         hero.m_ability.m_mp_regen               = 6.45f;         //마나 재생
         hero.m_ability.m_mp_regen_factor        = 0.45f;         //Lvup
         hero.m_ability.m_att_range              = 1.25f;         //사거리
         hero.m_ability.m_att_damage             = 55.03f;        //기본 공격력
         hero.m_ability.m_att_damage_factor      = 3.62f;         //Lvup
         hero.m_ability.m_att_speed              = 0.625f;        //공격 속도
         hero.m_ability.m_att_speed_factor       = 2.125f;        //Lvup
         hero.m_ability.m_phy_def                = 18.5f;         //물리 방어력(남성)
         hero.m_ability.m_phy_def_factor         = 3.5f;          //Lvup
         hero.m_ability.m_mag_def                = 30;            //마법 저항력(여성)
         hero.m_ability.m_mag_def_factor         = 1.25f;         //Lvup
         hero.m_ability.m_move_speed             = 3.3f;          //이동 속도
         m_heroDataList.Add(hero.m_hero_id, hero);

         //원3
         HeroData hero2 = new HeroData();
         hero2.SetInfo(2, "베인", "설명", HeroData.UseType.Hero, 11000, 0, 1, 0, "Vayne");
         float LevelUpValue2 = 1.0f;//수치변경
         hero2.m_ability.m_max_hp = 359;                            //기본 체력
         hero2.m_ability.m_max_hp_factor = 83 * (uint)LevelUpValue2;//Lvup
         hero2.m_ability.m_hp_regen = 4.5f;                       //체력 재생
         hero2.m_ability.m_hp_regen_factor = 0.55f * LevelUpValue2;   //Lvup
         hero2.m_ability.m_max_mp = 173;                              //기본 마나
         hero2.m_ability.m_max_mp_factor = 35 * (uint)LevelUpValue2;  //Lvup
         hero2.m_ability.m_mp_regen = 8f;                         //마나 재생
         hero2.m_ability.m_mp_regen_factor = 0.6f * LevelUpValue2;    //Lvup
         hero2.m_ability.m_att_range = 5.5f;                      //사거리
         hero2.m_ability.m_att_damage = 50f;                      //기본 공격력
         hero2.m_ability.m_att_damage_factor = 3.25f * LevelUpValue2; //Lvup
         hero2.m_ability.m_att_speed = 0.658f;                    //공격 속도
         hero2.m_ability.m_att_speed_factor = 4f * LevelUpValue2;     //Lvup
         hero2.m_ability.m_phy_def = 13.3f;                       //물리 방어력(남성)
         hero2.m_ability.m_phy_def_factor = 3.4f * LevelUpValue2;     //Lvup
         hero2.m_ability.m_mag_def = 30;                              //마법 저항력(여성)
         hero2.m_ability.m_mag_def_factor = 0f * LevelUpValue2;       //Lvup
         hero2.m_ability.m_move_speed = 3.3f;                     //이동 속도
         m_heroDataList.Add(hero2.m_hero_id, hero2);

         //여3
         HeroData hero3 = new HeroData();
         hero3.SetInfo(3, "제드", "설명", HeroData.UseType.Hero, 11000, 0, 1, 1, "Zed");
         float LevelUpValue3 = 1.0f;//수치변경
         hero3.m_ability.m_max_hp = 579;                            //기본 체력
         hero3.m_ability.m_max_hp_factor = 80 * (uint)LevelUpValue3;//Lvup
         hero3.m_ability.m_hp_regen = 7.09f;                       //체력 재생
         hero3.m_ability.m_hp_regen_factor = 0.65f * LevelUpValue3;   //Lvup
         hero3.m_ability.m_max_mp = 200;                              //기본 마나
         hero3.m_ability.m_max_mp_factor = 0 * (uint)LevelUpValue3;  //Lvup
         hero3.m_ability.m_mp_regen = 50f;                         //마나 재생
         hero3.m_ability.m_mp_regen_factor = 0f * LevelUpValue3 ;    //Lvup
         hero3.m_ability.m_att_range = 2.5f;                      //사거리
         hero3.m_ability.m_att_damage = 54.712f;                      //기본 공격력
         hero3.m_ability.m_att_damage_factor = 3.4f * LevelUpValue3; //Lvup
         hero3.m_ability.m_att_speed = 0.658f;                    //공격 속도
         hero3.m_ability.m_att_speed_factor = 3.1f * LevelUpValue3;     //Lvup
         hero3.m_ability.m_phy_def = 26.88f;                       //물리 방어력(남성)
         hero3.m_ability.m_phy_def_factor = 3.5f * LevelUpValue3;     //Lvup
         hero3.m_ability.m_mag_def = 32.1f;                              //마법 저항력(여성)
         hero3.m_ability.m_mag_def_factor = 1.25f * LevelUpValue3;       //Lvup
         hero3.m_ability.m_move_speed = 3.45f;                     //이동 속도
         m_heroDataList.Add(hero3.m_hero_id, hero3);

         //여2
         HeroData hero4 = new HeroData();
         hero4.SetInfo(4, "아리", "설명", HeroData.UseType.Hero, 11000, 0, 1, 1, "Ahri");
         float LevelUpValue4 = 1.0f;//수치변경
         hero4.m_ability.m_max_hp = 514;                            //기본 체력
         hero4.m_ability.m_max_hp_factor = 80 * (uint)LevelUpValue4;//Lvup
         hero4.m_ability.m_hp_regen = 6.505f;                       //체력 재생
         hero4.m_ability.m_hp_regen_factor = 0.6f * LevelUpValue4;   //Lvup
         hero4.m_ability.m_max_mp = 334;                              //기본 마나
         hero4.m_ability.m_max_mp_factor = 50 * (uint)LevelUpValue4;  //Lvup
         hero4.m_ability.m_mp_regen = 12f;                         //마나 재생
         hero4.m_ability.m_mp_regen_factor = 1.8f * LevelUpValue4;    //Lvup
         hero4.m_ability.m_att_range = 5.5f;                      //사거리
         hero4.m_ability.m_att_damage = 53.04f;                      //기본 공격력
         hero4.m_ability.m_att_damage_factor = 3.0f * LevelUpValue4; //Lvup
         hero4.m_ability.m_att_speed = 0.668f;                    //공격 속도
         hero4.m_ability.m_att_speed_factor = 2.0f * LevelUpValue4;     //Lvup
         hero4.m_ability.m_phy_def = 20.88f;                       //물리 방어력(남성)
         hero4.m_ability.m_phy_def_factor = 3.5f * LevelUpValue4;     //Lvup
         hero4.m_ability.m_mag_def = 30;                              //마법 저항력(여성)
         hero4.m_ability.m_mag_def_factor = 0f * LevelUpValue4;       //Lvup
         hero4.m_ability.m_move_speed = 3.3f;                     //이동 속도
         m_heroDataList.Add(hero4.m_hero_id, hero4);

         //원2
         HeroData hero5 = new HeroData();
         hero5.SetInfo(5, "그레이브즈", "설명", HeroData.UseType.Hero, 11000, 0, 0, 0, "Graves");
         float LevelUpValue5 = 1.5f;//수치변경
         hero5.m_ability.m_max_hp = 359;                            //기본 체력
         hero5.m_ability.m_max_hp_factor = (uint)(83 * LevelUpValue5);//Lvup
         hero5.m_ability.m_hp_regen = 4.5f;                       //체력 재생
         hero5.m_ability.m_hp_regen_factor = 0.55f * LevelUpValue5;   //Lvup
         hero5.m_ability.m_max_mp = 173;                              //기본 마나
         hero5.m_ability.m_max_mp_factor = (uint)(35 * LevelUpValue5);  //Lvup
         hero5.m_ability.m_mp_regen = 6.3f;                       //마나 재생
         hero5.m_ability.m_mp_regen_factor = 0.6f * LevelUpValue5;    //Lvup
         hero5.m_ability.m_att_range = 5.5f;                      //사거리
         hero5.m_ability.m_att_damage = 50f;                      //기본 공격력
         hero5.m_ability.m_att_damage_factor = 3.25f * LevelUpValue5; //Lvup
         hero5.m_ability.m_att_speed = 0.658f;                    //공격 속도
         hero5.m_ability.m_att_speed_factor = 4f * LevelUpValue5;     //Lvup
         hero5.m_ability.m_phy_def = 13.3f;                       //물리 방어력(남성)
         hero5.m_ability.m_phy_def_factor = 3.4f * LevelUpValue5;     //Lvup
         hero5.m_ability.m_mag_def = 30;                              //마법 저항력(여성)
         hero5.m_ability.m_mag_def_factor = 0f * LevelUpValue5;       //Lvup
         hero5.m_ability.m_move_speed = 3.3f;                     //이동 속도
         m_heroDataList.Add(hero5.m_hero_id, hero5);

         //여1
         HeroData hero6 = new HeroData();
         hero6.SetInfo(6, "카타리나", "설명", HeroData.UseType.Hero, 7000, 0, 1, 1, "Katarina");
         hero6.m_ability.m_max_hp                   = 560;        //기본 체력
         hero6.m_ability.m_max_hp_factor            = 80;         //Lvup
         hero6.m_ability.m_hp_regen                 = 7.87f;    //체력 재생
         hero6.m_ability.m_hp_regen_factor          = 0.55f;     //Lvup
         hero6.m_ability.m_max_mp                   = 0;          //기본 마나
         hero6.m_ability.m_max_mp_factor            = 0;          //Lvup
         hero6.m_ability.m_mp_regen                 = 0f;       //마나 재생
         hero6.m_ability.m_mp_regen_factor          = 0f;        //Lvup
         hero6.m_ability.m_att_range                = 2.2f;         //사거리
         hero6.m_ability.m_att_damage               = 58.376f;      //기본 공격력
         hero6.m_ability.m_att_damage_factor        = 3.2f;       //Lvup
         hero6.m_ability.m_att_speed                = 0.658f;     //공격 속도
         hero6.m_ability.m_att_speed_factor         = 2.74f;      //Lvup
         hero6.m_ability.m_phy_def                  = 26.88f;     //물리 방어력(남성)
         hero6.m_ability.m_phy_def_factor           = 3.5f;      //Lvup
         hero6.m_ability.m_mag_def                  = 32.1f;     //마법 저항력(여성)
         hero6.m_ability.m_mag_def_factor           = 1.25f;      //Lvup
         hero6.m_ability.m_move_speed               = 3.45f;    //이동 속도
         m_heroDataList.Add(hero6.m_hero_id, hero6);

         //미니언 #10000 ~ #19999
         HeroData hero8 = new HeroData();
         hero8.SetInfo(10000, "블루 근접미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "BlueMinionMelee");
         hero8.m_ability.m_max_hp                   = 455;        //기본 체력
         hero8.m_ability.m_max_hp_factor            = 20;         //Lvup
         hero8.m_ability.m_hp_regen                 = 0f;       //체력 재생
         hero8.m_ability.m_hp_regen_factor          = 0f;       //Lvup
         hero8.m_ability.m_max_mp                   = 0;          //기본 마나
         hero8.m_ability.m_max_mp_factor            = 0;          //Lvup
         hero8.m_ability.m_mp_regen                 = 0f;       //마나 재생
         hero8.m_ability.m_mp_regen_factor          = 0f;       //Lvup
         hero8.m_ability.m_att_range                = 1.0f;       //사거리
         hero8.m_ability.m_att_damage               = 12f;      //기본 공격력
         hero8.m_ability.m_att_damage_factor        = 1;       //Lvup
         hero8.m_ability.m_att_speed                = 1.25f;      //공격 속도
         hero8.m_ability.m_att_speed_factor         = 0f;       //Lvup
         hero8.m_ability.m_phy_def                  = 0;     //물리 방어력(남성)
         hero8.m_ability.m_phy_def_factor           = 2f;       //Lvup
         hero8.m_ability.m_mag_def                  = 0;     //마법 저항력(여성)
         hero8.m_ability.m_mag_def_factor           = 1.25f;       //Lvup
         hero8.m_ability.m_move_speed               = 3.25f;      //이동 속도
         m_heroDataList.Add(hero8.m_hero_id, hero8);

         HeroData hero9 = new HeroData();
         hero9.SetInfo(10001, "블루 원거리미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "BlueMinionWizard");
         hero9.m_ability.m_max_hp                   = 290;        //기본 체력
         hero9.m_ability.m_max_hp_factor            = 7;         //Lvup
         hero9.m_ability.m_hp_regen                 = 0f;       //체력 재생
         hero9.m_ability.m_hp_regen_factor          = 0f;       //Lvup
         hero9.m_ability.m_max_mp                   = 0;          //기본 마나
         hero9.m_ability.m_max_mp_factor            = 0;          //Lvup
         hero9.m_ability.m_mp_regen                 = 0f;       //마나 재생
         hero9.m_ability.m_mp_regen_factor          = 0f;       //Lvup
         hero9.m_ability.m_att_range                = 5f;       //사거리
         hero9.m_ability.m_att_damage               = 23f;      //기본 공격력
         hero9.m_ability.m_att_damage_factor        = 1;       //Lvup
         hero9.m_ability.m_att_speed                = 0.67f;      //공격 속도
         hero9.m_ability.m_att_speed_factor         = 0f;       //Lvup
         hero9.m_ability.m_phy_def                  = 0;     //물리 방어력(남성)
         hero9.m_ability.m_phy_def_factor           = 0.625f;       //Lvup
         hero9.m_ability.m_mag_def                  = 0;     //마법 저항력(여성)
         hero9.m_ability.m_mag_def_factor           = 1;       //Lvup
         hero9.m_ability.m_move_speed               = 3.25f;      //이동 속도
         m_heroDataList.Add(hero9.m_hero_id, hero9);

         HeroData hero10 = new HeroData();
         hero10.SetInfo(10002, "블루 캐논미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "BlueMinionCannon");
         hero10.m_ability.m_max_hp = 700;        //기본 체력
         hero10.m_ability.m_max_hp_factor = 27;         //Lvup
         hero10.m_ability.m_hp_regen = 0f;       //체력 재생
         hero10.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero10.m_ability.m_max_mp = 0;          //기본 마나
         hero10.m_ability.m_max_mp_factor = 0;          //Lvup
         hero10.m_ability.m_mp_regen = 0f;       //마나 재생
         hero10.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero10.m_ability.m_att_range = 6f;       //사거리
         hero10.m_ability.m_att_damage = 40f;      //기본 공격력
         hero10.m_ability.m_att_damage_factor = 3;       //Lvup
         hero10.m_ability.m_att_speed = 1.5f;      //공격 속도
         hero10.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero10.m_ability.m_phy_def = 40;     //물리 방어력(남성)
         hero10.m_ability.m_phy_def_factor = 3;       //Lvup
         hero10.m_ability.m_mag_def = 23;     //마법 저항력(여성)
         hero10.m_ability.m_mag_def_factor = 3;       //Lvup
         hero10.m_ability.m_move_speed = 3.25f;      //이동 속도
         m_heroDataList.Add(hero10.m_hero_id, hero10);

         HeroData hero11 = new HeroData();
         hero11.SetInfo(10010, "레드 근접미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "RedMinionMelee");
         hero11.m_ability.m_max_hp = 455;        //기본 체력
         hero11.m_ability.m_max_hp_factor = 20;         //Lvup
         hero11.m_ability.m_hp_regen = 0f;       //체력 재생
         hero11.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero11.m_ability.m_max_mp = 0;          //기본 마나
         hero11.m_ability.m_max_mp_factor = 0;          //Lvup
         hero11.m_ability.m_mp_regen = 0f;       //마나 재생
         hero11.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero11.m_ability.m_att_range = 1.0f;       //사거리
         hero11.m_ability.m_att_damage = 12f;      //기본 공격력
         hero11.m_ability.m_att_damage_factor = 1;       //Lvup
         hero11.m_ability.m_att_speed = 1.25f;      //공격 속도
         hero11.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero11.m_ability.m_phy_def = 0;     //물리 방어력(남성)
         hero11.m_ability.m_phy_def_factor = 2f;       //Lvup
         hero11.m_ability.m_mag_def = 0;     //마법 저항력(여성)
         hero11.m_ability.m_mag_def_factor = 1.25f;       //Lvup
         hero11.m_ability.m_move_speed = 3.25f;      //이동 속도
         m_heroDataList.Add(hero11.m_hero_id, hero11);

         HeroData hero12 = new HeroData();
         hero12.SetInfo(10011, "레드 원거리미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "RedMinionWizard");
         hero12.m_ability.m_max_hp = 290;        //기본 체력
         hero12.m_ability.m_max_hp_factor = 7;         //Lvup
         hero12.m_ability.m_hp_regen = 0f;       //체력 재생
         hero12.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero12.m_ability.m_max_mp = 0;          //기본 마나
         hero12.m_ability.m_max_mp_factor = 0;          //Lvup
         hero12.m_ability.m_mp_regen = 0f;       //마나 재생
         hero12.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero12.m_ability.m_att_range = 5f;       //사거리
         hero12.m_ability.m_att_damage = 23f;      //기본 공격력
         hero12.m_ability.m_att_damage_factor = 1;       //Lvup
         hero12.m_ability.m_att_speed = 0.67f;      //공격 속도
         hero12.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero12.m_ability.m_phy_def = 0;     //물리 방어력(남성)
         hero12.m_ability.m_phy_def_factor = 0.625f;       //Lvup
         hero12.m_ability.m_mag_def = 0;     //마법 저항력(여성)
         hero12.m_ability.m_mag_def_factor = 1;       //Lvup
         hero12.m_ability.m_move_speed = 3.25f;      //이동 속도
         m_heroDataList.Add(hero12.m_hero_id, hero12);

         HeroData hero13 = new HeroData();
         hero13.SetInfo(10012, "레드 캐논미니언", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "RedMinionCannon");
         hero13.m_ability.m_max_hp = 700;        //기본 체력
         hero13.m_ability.m_max_hp_factor = 27;         //Lvup
         hero13.m_ability.m_hp_regen = 0f;       //체력 재생
         hero13.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero13.m_ability.m_max_mp = 0;          //기본 마나
         hero13.m_ability.m_max_mp_factor = 0;          //Lvup
         hero13.m_ability.m_mp_regen = 0f;       //마나 재생
         hero13.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero13.m_ability.m_att_range = 6f;       //사거리
         hero13.m_ability.m_att_damage = 40f;      //기본 공격력
         hero13.m_ability.m_att_damage_factor = 3;       //Lvup
         hero13.m_ability.m_att_speed = 1.5f;      //공격 속도
         hero13.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero13.m_ability.m_phy_def = 40;     //물리 방어력(남성)
         hero13.m_ability.m_phy_def_factor = 3;       //Lvup
         hero13.m_ability.m_mag_def = 23;     //마법 저항력(여성)
         hero13.m_ability.m_mag_def_factor = 3;       //Lvup
         hero13.m_ability.m_move_speed = 3.25f;      //이동 속도
         m_heroDataList.Add(hero13.m_hero_id, hero13);

         HeroData hero14 = new HeroData();
         hero14.SetInfo(10100, "골드레드", "설명", HeroData.UseType.Minion, 0, 0, 1, 0, "GoldLizardElder");
         hero14.m_ability.m_max_hp = 3000;        //기본 체력
         hero14.m_ability.m_max_hp_factor = 20;         //Lvup
         hero14.m_ability.m_hp_regen = 0f;       //체력 재생
         hero14.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero14.m_ability.m_max_mp = 0;          //기본 마나
         hero14.m_ability.m_max_mp_factor = 0;          //Lvup
         hero14.m_ability.m_mp_regen = 0f;       //마나 재생
         hero14.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero14.m_ability.m_att_range = 2f;       //사거리
         hero14.m_ability.m_att_damage = 60f;      //기본 공격력
         hero14.m_ability.m_att_damage_factor = 1;       //Lvup
         hero14.m_ability.m_att_speed = 1.5f;      //공격 속도
         hero14.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero14.m_ability.m_phy_def = 20f;     //물리 방어력(남성)
         hero14.m_ability.m_phy_def_factor = 2f;       //Lvup
         hero14.m_ability.m_mag_def = 0f;     //마법 저항력(여성)
         hero14.m_ability.m_mag_def_factor = 1.25f;       //Lvup
         hero14.m_ability.m_move_speed = 3.5f;      //이동 속도
         m_heroDataList.Add(hero14.m_hero_id, hero14);

         //몬스터
         HeroData hero15 = new HeroData();
         hero15.SetInfo(20000, "리자드엘더", "설명", HeroData.UseType.Monster, 0, 0, 1, 0, "LizardElder");
         hero15.m_ability.m_max_hp = 1500;        //기본 체력
         hero15.m_ability.m_max_hp_factor = 20;         //Lvup
         hero15.m_ability.m_hp_regen = 0f;       //체력 재생
         hero15.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero15.m_ability.m_max_mp = 0;          //기본 마나
         hero15.m_ability.m_max_mp_factor = 0;          //Lvup
         hero15.m_ability.m_mp_regen = 0f;       //마나 재생
         hero15.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero15.m_ability.m_att_range = 2f;       //사거리
         hero15.m_ability.m_att_damage = 60f;      //기본 공격력
         hero15.m_ability.m_att_damage_factor = 1;       //Lvup
         hero15.m_ability.m_att_speed = 1f;      //공격 속도
         hero15.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero15.m_ability.m_phy_def = 20f;     //물리 방어력(남성)
         hero15.m_ability.m_phy_def_factor = 2f;       //Lvup
         hero15.m_ability.m_mag_def = 0f;     //마법 저항력(여성)
         hero15.m_ability.m_mag_def_factor = 1.25f;       //Lvup
         hero15.m_ability.m_move_speed = 2.5f;      //이동 속도
         m_heroDataList.Add(hero15.m_hero_id, hero15);

         HeroData hero16 = new HeroData();
         hero16.SetInfo(20001, "에이션트골렘", "설명", HeroData.UseType.Monster, 0, 0, 1, 0, "AncientGolem");
         hero16.m_ability.m_max_hp = 1500;        //기본 체력
         hero16.m_ability.m_max_hp_factor = 20;         //Lvup
         hero16.m_ability.m_hp_regen = 0f;       //체력 재생
         hero16.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero16.m_ability.m_max_mp = 0;          //기본 마나
         hero16.m_ability.m_max_mp_factor = 0;          //Lvup
         hero16.m_ability.m_mp_regen = 0f;       //마나 재생
         hero16.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero16.m_ability.m_att_range = 2f;       //사거리
         hero16.m_ability.m_att_damage = 60f;      //기본 공격력
         hero16.m_ability.m_att_damage_factor = 1;       //Lvup
         hero16.m_ability.m_att_speed = 1f;      //공격 속도
         hero16.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero16.m_ability.m_phy_def = 20f;     //물리 방어력(남성)
         hero16.m_ability.m_phy_def_factor = 2f;       //Lvup
         hero16.m_ability.m_mag_def = 0f;     //마법 저항력(여성)
         hero16.m_ability.m_mag_def_factor = 1.25f;       //Lvup
         hero16.m_ability.m_move_speed = 2.5f;      //이동 속도
         m_heroDataList.Add(hero16.m_hero_id, hero16);

         HeroData hero17 = new HeroData();
         hero17.SetInfo(20002, "드래곤", "설명", HeroData.UseType.Monster, 0, 0, 1, 0, "Dragon");
         hero17.m_ability.m_max_hp = 4000;        //기본 체력
         hero17.m_ability.m_max_hp_factor = 240;         //Lvup
         hero17.m_ability.m_hp_regen = 0f;       //체력 재생
         hero17.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero17.m_ability.m_max_mp = 0;          //기본 마나
         hero17.m_ability.m_max_mp_factor = 0;          //Lvup
         hero17.m_ability.m_mp_regen = 0f;       //마나 재생
         hero17.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero17.m_ability.m_att_range = 3.5f;       //사거리
         hero17.m_ability.m_att_damage = 230f;      //기본 공격력
         hero17.m_ability.m_att_damage_factor = 0;       //Lvup
         hero17.m_ability.m_att_speed = 0.299f;      //공격 속도
         hero17.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero17.m_ability.m_phy_def = 21f;     //물리 방어력(남성)
         hero17.m_ability.m_phy_def_factor = 3.25f;       //Lvup
         hero17.m_ability.m_mag_def = 30f;     //마법 저항력(여성)
         hero17.m_ability.m_mag_def_factor = 1.45f;       //Lvup
         hero17.m_ability.m_move_speed = 3.3f;      //이동 속도
         m_heroDataList.Add(hero17.m_hero_id, hero17);

         //터렛
         HeroData hero18 = new HeroData();
         hero18.SetInfo(30000, "1차타워", "설명", HeroData.UseType.Turret, 0, 0, 1, 0, "Turret");
         hero18.m_ability.m_max_hp = 10000;        //기본 체력
         hero18.m_ability.m_max_hp_factor = 0;         //Lvup
         hero18.m_ability.m_hp_regen = 0f;       //체력 재생
         hero18.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero18.m_ability.m_max_mp = 0;          //기본 마나
         hero18.m_ability.m_max_mp_factor = 0;          //Lvup
         hero18.m_ability.m_mp_regen = 0f;       //마나 재생
         hero18.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero18.m_ability.m_att_range = 6.5f;       //사거리
         hero18.m_ability.m_att_damage = 152f;      //기본 공격력
         hero18.m_ability.m_att_damage_factor = 0;       //Lvup
         hero18.m_ability.m_att_speed = 0.7f;      //공격 속도
         hero18.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero18.m_ability.m_phy_def = 60f;     //물리 방어력(남성)
         hero18.m_ability.m_phy_def_factor = 0f;       //Lvup
         hero18.m_ability.m_mag_def = 0f;     //마법 저항력(여성)
         hero18.m_ability.m_mag_def_factor = 0f;       //Lvup
         hero18.m_ability.m_move_speed = 0f;      //이동 속도
         m_heroDataList.Add(hero18.m_hero_id, hero18);

         HeroData hero19 = new HeroData();
         hero19.SetInfo(30001, "2차타워", "설명", HeroData.UseType.Turret, 0, 0, 1, 0, "Turret");
         hero19.m_ability.m_max_hp = 9990000;        //기본 체력
         hero19.m_ability.m_max_hp_factor = 0;         //Lvup
         hero19.m_ability.m_hp_regen = 0f;       //체력 재생
         hero19.m_ability.m_hp_regen_factor = 0f;       //Lvup
         hero19.m_ability.m_max_mp = 0;          //기본 마나
         hero19.m_ability.m_max_mp_factor = 0;          //Lvup
         hero19.m_ability.m_mp_regen = 0f;       //마나 재생
         hero19.m_ability.m_mp_regen_factor = 0f;       //Lvup
         hero19.m_ability.m_att_range = 6.5f;       //사거리
         hero19.m_ability.m_att_damage = 200f;      //기본 공격력
         hero19.m_ability.m_att_damage_factor = 0;       //Lvup
         hero19.m_ability.m_att_speed = 2f;      //공격 속도
         hero19.m_ability.m_att_speed_factor = 0f;       //Lvup
         hero19.m_ability.m_phy_def = 60f;     //물리 방어력(남성)
         hero19.m_ability.m_phy_def_factor = 0f;       //Lvup
         hero19.m_ability.m_mag_def = 0f;     //마법 저항력(여성)
         hero19.m_ability.m_mag_def_factor = 0f;       //Lvup
         hero19.m_ability.m_move_speed = 0f;      //이동 속도
         m_heroDataList.Add(hero19.m_hero_id, hero19);

         //계산된 해시코드 값
         m_computedHashCode = GetHashCode();
      }
      #endregion

      public HeroData GetData(ushort id)
      {
         HeroData result;
         if (false == m_heroDataList.TryGetValue(id, out result))
            return null;
         return result;
      }

      public bool CheckHashCode()
      {
         if (m_computedHashCode == GetHashCode())
            return true;

         return false;
      }

      public override int GetHashCode()
      {
         int hash = 0;

         foreach (KeyValuePair<ushort, HeroData> iter in m_heroDataList)
         {
            hash += iter.Value.GetHashCode();
         }

         return hash;
      }

      public void WriteToPacket(SendPacket packet)
      {
         packet.Write((ushort)m_heroDataList.Count);
         foreach (KeyValuePair<ushort, HeroData> iter in m_heroDataList)
         {
            iter.Value.WriteToPacket(packet);
         }
      }

      public void ReadFromPacket(ReceivePacket packet)
      {
         var heroDataCount = packet.ReadUInt16();

         for (short loop = 0; loop < heroDataCount; ++loop)
         {
            var heroID = packet.ReadUInt16();
            if (m_heroDataList.ContainsKey(heroID) == true)
            {
               HeroData data = m_heroDataList[heroID];
               data.ReadFromPacket(packet);
            }
            else
            {
               HeroData data = new HeroData();
               data.SetInfo(heroID, null, null, HeroData.UseType.Hero, 0, 0, 0, 0, null);
               data.ReadFromPacket(packet);
               m_heroDataList.Add(heroID, data);
            }
         }

         m_computedHashCode = GetHashCode();
      }
   }
}
