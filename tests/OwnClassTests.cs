/*
 * Tests the game's own managers directly from the Title scene: table loading, the unit list and
 * its saved entries, upgrades, unit package purchases, stage clears, gold doubling and the in-app
 * store. Saved state is set through PlayerPrefs before Load, so the managers read it when the
 * scene starts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class OwnClassTests : GameTest
{
	[Fact]
	public void TitleLoadsTheThreeTablesAndEveryDamageTypeHasItsSynastryRow()
	{
		Load("Title");
		TableManager tables = csSingleton<TableManager>.instance;
		Assert.Equal(30, tables.m_stageInfo.NumRows());
		Assert.Equal(40, tables.m_unitTable.NumRows());
		Assert.Equal(7, tables.m_synastry.NumRows());
		foreach (DamageType type in Enum.GetValues(typeof(DamageType)))
			Assert.NotNull(tables.m_synastry.Find_attackTypeEnum(((int)type).ToString()));
	}

	[Fact]
	public void InitUnitManagerTakesTheTableLocksAndASavedValueOverridesThem()
	{
		// Slot 3's saved entry holds unit 23 at level 7, locked, in unit/level/lock form.
		PlayerPrefs.SetString("WvsM_MyUnitArrayIndex_3", "23/7/1");
		Load("Title");
		// Slot i holds unit i + 20, for 30 slots.
		for (int i = 0; i < 30; i++) Assert.Equal(i + 20, Units.m_haveUnitIndex[i].unitIndex);
		Assert.Equal(0, Units.GetUnitData(20).isLock);
		Assert.Equal(1, Units.GetUnitData(40).isLock);
		Assert.Equal(7, Units.GetUnitData(23).curLv);
		Assert.Equal(1, Units.GetUnitData(23).isLock);
	}

	[Fact]
	public void UnitUpgradeRaisesTheLevelAndSavesTheUnitAndTheGold()
	{
		Load("Title");
		Play.m_gold = 4321;
		Units.UnitUpgrade(25);
		Assert.Equal(2, Units.GetUnitData(25).curLv);
		Assert.Equal(3000, Units.GetUpgradeGold(25));
		// Unit 25 sits in slot 5 and is saved in unit/level/lock form.
		Assert.Equal("25/2/0", PlayerPrefs.GetString("WvsM_MyUnitArrayIndex_5"));
		Assert.Equal(4321, PlayerPrefs.GetInt("WvsM_Gold"));
	}

	[Fact]
	public void ApplyBuyUnitPackageUnlocksAndLocksItsSlots()
	{
		Load("Title");
		Units.ApplyBuy_UnitPackage(3, true);
		// Package 3 leaves unit 45 locked and unlocks units 46 to 49.
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { 45, 46, 47, 48, 49 }.Select(u => Units.GetUnitData(u).isLock));
		Units.ApplyBuy_UnitPackage(3, false);
		Units.ApplyBuy_UnitPackage(9, true);
		// After package 3 is taken back and package 9 is applied, units 46 to 49 are locked.
		Assert.All(new[] { 46, 47, 48, 49 }, u => Assert.Equal(1, Units.GetUnitData(u).isLock));
	}

	[Fact]
	public void UpdateStageClearAddsAClearAndKeepsTheSavedOnes()
	{
		PlayerPrefs.SetInt("WvsM_StageClear_2", 4);
		Load("Title");
		// With -1 no clear is added, but the saved count of 4 for stage 2 is read in.
		Play.UpdateStageClear(-1);
		Assert.Equal(30, Play.m_stageClearTimes.Length);
		Assert.Equal(4, Play.m_stageClearTimes[1]);
		Play.UpdateStageClear(2);
		// Stage numbers start at 1, so stage 30 lands in index 29 and stage 2 in index 1.
		Play.UpdateStageClear(30);
		Play.UpdateStageClear(-1);
		Assert.Equal(5, Play.m_stageClearTimes[1]);
		Assert.Equal(1, Play.m_stageClearTimes[29]);
		Assert.Equal(5, PlayerPrefs.GetInt("WvsM_StageClear_2"));
	}

	[Fact]
	public void BattleGoldDoublesAfterTheGoldX2Purchase()
	{
		Load("Title");
		Play.OnBattleGoldChange(100);
		UnityPurchasing.MarkBoughtForTest("gold_double");
		Find("IAP_Manager").SendMessage("BuyNonConsumable", 4);
		Play.OnBattleGoldChange(100);
		// 100 before the purchase plus 200 after it gives 300, which is saved at once.
		Assert.Equal(300, Play.m_gold);
		Assert.Equal(300, PlayerPrefs.GetInt("WvsM_Gold"));
	}

	[Fact]
	public void TheStoreDeclinesAPurchaseAndAppliesOneThatATestMarksBought()
	{
		Load("Title");
		IAPMgr_Title iap = GameObject.FindGameObjectWithTag("IAPManager").GetComponent<IAPMgr_Title>();
		Assert.True(iap.IsInitialized());
		iap.BuyNonConsumable(1);
		// An unmarked product is declined, and its unit stays locked.
		Assert.Contains("PaymentDeclined", m_log.ToString());
		Assert.False(iap.CheckReceipt(1));
		Assert.Equal(1, Units.GetUnitData(40).isLock);

		UnityPurchasing.MarkBoughtForTest("unit_package_1");
		iap.BuyNonConsumable(1);
		Assert.True(iap.CheckReceipt(1));
		Assert.False(iap.CheckReceipt(2));
		Assert.Equal(0, Units.GetUnitData(42).isLock);
		Assert.Equal(1, Units.GetUnitData(43).isLock);

		// Back on the title, the scene's second store gives way to the one that holds the purchase.
		UnityHost.LoadScene("Title");
		Assert.True(csSingleton<IAPMgr_Title>.instance.CheckReceipt(1));
		Do("wait 1");
		Load("Title");
		// After a frame, only one IAPMgr_Title remains.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<IAPMgr_Title>());
	}
}
