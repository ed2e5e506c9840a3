/*
 * Drives storage and quest panels through their own click handlers, then checks the saved game
 * data they change. Each test starts a fresh offline game with only the scene parts its panels
 * need. It seeds DataCtrl fields directly, opens a panel through GameCtrl or QuestsCtrl, and
 * clicks. It then asserts the exact stock, currency, capacity or index the click produced.
 * QuestRow is the shared helper that reveals a production chain so its quest row exists.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("game")]
public class StorageAndQuestTests
{
    [Fact]
    public void J28_IncreaseCapacity()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.CapacityGoods(); });
        DataCtrl _data = TestGame.Data;
        // Goods 70 to 72 are the upgrade's cost items. Each gets the same stock, so one expected
        // remainder covers all three.
        for (int i = 70; i < 73; i++) {
            _data.storage[i].count = 5;
        }
        int _capacity = _data.goodsCapacity;
        // The cost per item grows with capacity. For example, capacity 250 needs 250/100+1 = 3 of
        // each, leaving 5-3 = 2, and capacity becomes 260.
        int _needed = _capacity / 100 + 1;
        GameCtrl.instance.panelStorageCtrl.ShowIncreaseStoragePanel();
        TestGame.Find<IncreaseStoragePanelCtrl>().UpgradeClicked();
        for (int i = 70; i < 73; i++) {
            Assert.Equal(5 - _needed, _data.storage[i].count);
        }
        Assert.Equal(_capacity + 10, _data.goodsCapacity);
    }

    [Fact]
    public void J29_PutGoodsOnSale()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.SaleGoods(); SceneParts.SaleSlots(); });
        DataCtrl _data = TestGame.Data;
        _data.storage[3].count = 4;
        GameCtrl.instance.panelStorageCtrl.ShowNewSalePanel(1);
        TestGame.Find<NewSalePanelCtrl>().PutOnSale();
        SaleSlots _slot = _data.saleSlots[1];
        // Putting one good on sale takes exactly one from stock, 4 to 3.
        Assert.Equal(3, _data.storage[3].count);
        Assert.Equal(_data.storage[3].name, _slot.goodName);
        Assert.Equal(1, _slot.count);
        Assert.InRange(_slot.timeLeft, 2700, 4500);
        // The asking price is half the good's value rounded up to a multiple of 5. A good worth 25
        // gives ceil(2.5)=3, so 3*5 = 15.
        Assert.Equal(Mathf.CeilToInt(_data.GetGoodSO(3).money / 10f) * 5, _slot.money);

        // nothing left in stock: no sale to put up
        _data.storage[3].count = 0;
        GameCtrl.instance.panelStorageCtrl.ShowNewSalePanel(2);
        // A second slot is used so the check reads a freshly opened panel, not the one already
        // filled.
        Assert.False(TestGame.Find<NewSalePanelCtrl>().btn_putOnSale.activeSelf);
    }

    [Fact]
    public void J30_CollectASale()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.SaleSlots(); });
        DataCtrl _data = TestGame.Data;
        _data.saleSlots[2].goodName = _data.storage[3].name;
        _data.saleSlots[2].count = 2;
        _data.saleSlots[2].money = 120;
        int _money = _data.money;
        GameCtrl.instance.panelStorageCtrl.ShowSellResourcesPanel();
        // The test relies on the panel's third child being the view of saleSlots[2].
        SaleSlotCtrl _slot = TestGame.Find<SellResourcesPanelCtrl>().slots.transform.GetChild(2).GetComponent<SaleSlotCtrl>();
        Assert.True(_slot.btn_onSaleReady.activeSelf);
        _slot.CollectClicked();
        // Collecting pays exactly the slot's stored money and resets the slot to None with zero
        // money.
        Assert.Equal(_money + 120, _data.money);
        Assert.Equal(Settings.Goods.None, _data.saleSlots[2].goodName);
        Assert.Equal(0, _data.saleSlots[2].money);
    }

    static QuestItem QuestRow(int _chain)
    {
        // A quest row is only listed for a revealed chain. The chain's row is at child _chain+1,
        // not _chain.
        TestGame.Data.buildingsProduction[_chain].revealed = true;
        QuestsCtrl.instance.Show();
        return QuestsCtrl.instance.itemsContainer.transform.GetChild(_chain + 1).GetComponent<QuestItem>();
    }

    [Fact]
    public void J31_GoToAQuestsTarget()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarLabels(); SceneParts.SoundSources(); SceneParts.QuestRows(); SceneParts.ResidencyTiles(5); SceneParts.ResidencyScroll(); });
        QuestItem _row = QuestRow(0);
        Assert.True(_row.btnGoTo.activeSelf);
        _row.GoToClicked();
        Assert.Equal(2, GameCtrl.instance.selectedLeft);
        Assert.True(TestGame.Find<ResidencyCtrl>().gameObject.activeInHierarchy);
        // Right after the click the highlight index is already back to -1, yet the glow shows 0.3
        // real seconds later on the first tile.
        Assert.Equal(-1, GameCtrl.instance.buildingToHighlight);
        TestGame.RunFor(0.3);
        Transform _tiles = TestGame.Find<ResidencyBuildingsPanel>().buildingsGO.transform;
        Assert.True(_tiles.GetChild(0).GetComponent<ResidencyBuildingCtrl>().borderGlow.color.a > 0f);
    }

    [Fact]
    public void J32_CompleteAQuest()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarLabels(); SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.QuestRows(); });
        DataCtrl _data = TestGame.Data;
        // Setting the quest index to 1 selects the quest that asks for Beverage.
        _data.quests[1].index = 1;
        int _beverage = _data.GetGoodIdByName("Beverage");
        _data.storage[_beverage].count = 4;
        int _stars = _data.stars, _money = _data.money;
        QuestItem _row = QuestRow(1);
        Assert.True(_row.btnComplete.activeSelf);
        _row.CompleteClicked();
        // Completing it takes 3 of the 4 Beverage, pays 15 stars and 150 money, and moves the
        // chain on to its next quest.
        Assert.Equal(1, _data.storage[_beverage].count);
        Assert.Equal(_stars + 15, _data.stars);
        Assert.Equal(_money + 150, _data.money);
        Assert.Equal(2, _data.quests[1].index);
    }
}
