/*
 * Reads the process-wide server catalogues directly, without starting a game, and checks the
 * lookups the client makes: known ids return entries, unknown ones return null, and the hero and
 * game item catalogues pass their hash check while unchanged.
 */
using GameServer;
using Xunit;

public class ServerDataTests
{
    [Fact]
    public void CataloguesAnswerTheLookupsTheClientMakes()
    {
        ServerData data = ServerData.Instance;

        Assert.Equal("Alistar", data.m_herosData.GetData(1).m_resource_name);
        Assert.Equal(HeroData.UseType.Turret, data.m_herosData.GetData(30000).m_use_type);
        Assert.Null(data.m_herosData.GetData(7));

        Assert.Equal(440, data.m_gameItemsData.GetData(1001).m_price);
        Assert.True(data.m_gameItemsData.GetData(1101).m_unique);

        Assert.Equal(ItemData.Type.Equip, data.m_itemsData.GetData(1).m_type);
        Assert.Equal(ItemData.Type.SoulStone, data.m_itemsData.GetData(3002).m_type);

        DungeonData first = data.m_dungeonsData.GetData(1000);
        Assert.Equal(DungeonData.Type.Once, first.m_type);
        Assert.Equal(3, first.m_stage_count);
        // The third reward item of dungeon 1000 must resolve in the item catalogue, so the dungeon
        // and item catalogues agree.
        Assert.NotNull(data.m_itemsData.GetData(first.m_itemList[2].m_itemID));
        Assert.Null(data.m_dungeonsData.GetData(999));

        BuffData stun = data.m_buffsData.GetData((ushort)BuffsData.Type.Stun);
        // Stun and SwingUp must share one group.
        Assert.Equal(data.m_buffsData.GetData((ushort)BuffsData.Type.SwingUp).m_group, stun.m_group);
        Assert.True(stun.m_time > 0);

        Assert.True(data.m_herosData.CheckHashCode());
        Assert.True(data.m_gameItemsData.CheckHashCode());
    }
}
