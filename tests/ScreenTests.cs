/*
 * Drives the game's screens through the test host: each test loads a scene or opens the ready
 * screen, issues scripted clicks, touches, keys, drags and waits through Do, then checks scene
 * names, widget states, PlayerPrefs and play data. Time passes only through UnityHost.Run, Step or
 * "wait" steps, so each assertion follows the time the test has advanced. The tests read state
 * that the inherited helpers share, such as Play, Units, Scene and m_log.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// The "@" suffix picks one instance among the clones; here it carries the stage number.
	/// </summary>
	static csSelectStageButton StageButton(int stage) { return Find("SelectStageButton(Clone)@" + stage).GetComponent<csSelectStageButton>(); }
	static csPositionSlot Slot(string name) { return Find(name).GetComponent<csPositionSlot>(); }

	[Fact]
	public void SplashFadesIntoTheTitle()
	{
		Load("Splash");
		// Three seconds in, the splash is still showing; only after six does the title scene
		// appear.
		UnityHost.Run(3f);
		Assert.Equal("Splash", Scene);
		UnityHost.Run(3f);
		Assert.Equal("Title", Scene);
		Assert.True(Active("OnStartButton"));
	}

	[Fact]
	public void StartOpensTheStagePanelWithClearTiersBossMarksAndTheLastPick()
	{
		// Stage 3 gets a clear value of 25 and stage 4 gets 15, while stage 2 has none. The panel
		// then shows a gold tier with a slider at 5, a silver tier, and no fill sprite for each of
		// them.
		PlayerPrefs.SetInt("WvsM_StageClear_3", 25);
		PlayerPrefs.SetInt("WvsM_StageClear_4", 15);
		Load("Title");
		// Stage 4 becomes the last pick, so only its button shows the last-selected mark.
		Play.m_selectedStageIndex = 4;
		Do("click OnStartButton", "wait 2");
		Assert.Equal(30, Find("m_grid").transform.childCount);
		Assert.False(Active("m_wait"));
		Assert.Equal("UI/stage_star_gold", StageButton(3).m_sl_fill.sprite.name);
		Assert.Equal(5f, StageButton(3).m_slider.value);
		Assert.Equal("UI/stage_star_silver", StageButton(4).m_sl_fill.sprite.name);
		Assert.Null(StageButton(2).m_sl_fill.sprite);
		// The boss image shows on stage 5 but not on stage 4.
		Assert.True(StageButton(5).m_bossImage.activeSelf);
		Assert.False(StageButton(4).m_bossImage.activeSelf);
		Assert.True(StageButton(4).m_lastSelected.activeSelf);
		Assert.False(StageButton(3).m_lastSelected.activeSelf);
		Assert.Equal("30", StageButton(30).GetComponentInChildren<Text>().text);
		Do("click OnBackBtn");
		Assert.True(Active("OnStartButton"));
	}

	[Fact]
	public void AStageOpensTheReadyScreenWithItsEnemiesAndTheUnitButtons()
	{
		OpenReady(2);
		Assert.Equal("Battle #2", TextOf("m_stageName"));
		// Stage 2 fills its three enemy slots with indexes 2, 3 and 4.
		Assert.Equal(new[] { 2, 3, 4 }, Array.ConvertAll(new[] { "ManPos1", "ManPos2", "ManPos3" }, n => Slot(n).GetIndex()));
		Assert.Equal(30, Find("m_grid").transform.childCount);
		Assert.Equal("sword01", TextOf("m_name"));
		Assert.True(Active("LockText@1"));
		NoErrors();
	}

	[Fact]
	public void PickingThreeUnitsEnablesStartAndTouchingASlotGivesTheUnitBack()
	{
		OpenReady(1);
		// Start stays disabled until all three slots hold a unit. The assertions show that button
		// n holds unit index 19+n, for example button 3 gives 22.
		Do("click Button_Character(Clone)@1", "click Button_Character(Clone)@2");
		Assert.False(Find("m_startBtn").GetComponent<Button>().interactable);
		Do("click Button_Character(Clone)@3");
		Assert.True(Find("m_startBtn").GetComponent<Button>().interactable);
		Assert.Equal(22, Slot("WomanPos3").GetIndex());

		// Touching a filled slot empties it, clears the button's selected mark and disables Start
		// again.
		Do("touch WomanPos1");
		Assert.False(Slot("WomanPos1").HasCharacter());
		Assert.False(Find("Button_Character(Clone)@1").GetComponent<csButtonSelectCharacter>().m_selected.activeSelf);
		Assert.False(Find("m_startBtn").GetComponent<Button>().interactable);
		// The freed first slot takes the next pick, which is index 24 from button 5.
		Do("click Button_Character(Clone)@5");
		Assert.Equal(24, Slot("WomanPos1").GetIndex());
		// Clicking a button that is already picked removes its unit from its slot.
		Do("click Button_Character(Clone)@2");
		Assert.False(Slot("WomanPos2").HasCharacter());
	}

	[Fact]
	public void ALockedUnitOpensThePurchasePanelAndTheShopReturnsToTheReadyScreen()
	{
		OpenReady(1);
		// Button 21 is locked, so clicking it places no unit and asks to buy instead.
		Do("click Button_Character(Clone)@21");
		Assert.False(Slot("WomanPos1").HasCharacter());
		Do("click OnPurchaseYes", "wait 1");
		Assert.Equal("Purchase", Scene);
		Do("click OnBackBtn", "wait 1");
		Assert.Equal("PrepareStart", Scene);
	}

	[Fact]
	public void TheLastPicksComeBackOnTheReadyScreen()
	{
		Load("Title");
		// The saved picks are set before the ready screen opens, so it restores them into the
		// three slots and marks button 6, which holds index 25.
		Play.m_selectedWomanIndexes = new[] { 25, 21, 30 };
		OpenReady(1);
		Assert.Equal(new[] { 25, 21, 30 }, Array.ConvertAll(new[] { "WomanPos1", "WomanPos2", "WomanPos3" }, n => Slot(n).GetIndex()));
		Assert.True(Find("Button_Character(Clone)@6").GetComponent<csButtonSelectCharacter>().m_selected.activeSelf);
		Assert.True(Find("m_startBtn").GetComponent<Button>().interactable);
	}

	[Fact]
	public void AnUpgradeSpends1500GoldTimesTheLevel()
	{
		// With 5000 gold, two upgrades of unit 20 cost 1500×1 and then 1500×2, leaving 500 at
		// level 3. The next one would cost 1500×3 = 4500, which is more than 500 gold, so the
		// third click changes nothing.
		PlayerPrefs.SetInt("WvsM_Gold", 5000);
		OpenReady(1);
		Assert.Equal("5000", TextOf("Text_Gold"));
		Do("click Button_Character(Clone)@1", "click m_upgradeBtn@1", "click m_upgradeBtn@1");
		Assert.Equal(500, Play.m_gold);
		Assert.Equal("Lv 3", TextOf("m_level"));
		Assert.Equal("Lv 3", Find("WomanPos1").GetComponentInChildren<TextMesh>().text);
		Assert.Equal("4500", TextOf("m_upgradeGold"));
		Assert.False(Find("m_upgradeBtn@2").GetComponent<Button>().interactable);
		Do("click m_upgradeBtn@1");
		Assert.Equal(500, Play.m_gold);
		Assert.Equal(3, Units.GetUnitData(20).curLv);
	}

	[Fact]
	public void TheShopTurnsToThePacksADragResetsAndBuyingIsDeclined()
	{
		Load("Title");
		Do("click OnShopYes", "wait 1.5");
		Assert.Equal("Purchase", Scene);
		Assert.Contains("3 Units Package", TextOf("m_txtInfo"));
		Do("click m_tab3", "wait 1");
		Assert.Contains("4 Units Package", TextOf("m_txtInfo"));
		// A camera drag clears the pack choice and disables Buy until a tab is picked again.
		Do("drag MainCamera 40 0");
		Assert.Equal("Select Pack 1~Pack 3", TextOf("m_txtInfo"));
		Assert.False(Find("m_btnBuy").GetComponent<Button>().interactable);
		// The purchases here are declined, and the store callback logs each product id with its
		// failure reason.
		Do("click m_tab1", "wait 1", "click m_btnBuy", "click m_noAd");
		Assert.Contains("unit_package_1, PaymentDeclined", m_log.ToString());
		Assert.Contains("no_ads, PaymentDeclined", m_log.ToString());
		Assert.Equal("BUY  0.99$", TextOf("m_btnBuy"));
		Do("click OnBackBtn", "wait 1");
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void AProductThatATestMarksBoughtIsUnlockedAndSoldOut()
	{
		Load("Title");
		Do("click OnShopYes", "wait 1.5", "click m_tab2", "wait 1");
		Assert.Equal("BUY  0.99$", TextOf("m_btnBuy"));
		// Marking the product bought before the click shows it as sold out, disables Buy and
		// unlocks its units. Button 24 then shows no lock on the ready screen.
		UnityPurchasing.MarkBoughtForTest("unit_package_2");
		Do("click m_btnBuy");
		Assert.Equal("Sold out", TextOf("m_btnBuy"));
		Assert.False(Find("m_btnBuy").GetComponent<Button>().interactable);
		Assert.Equal(0, Units.GetUnitData(45).isLock);
		Do("click OnBackBtn", "wait 1");
		OpenReady(1);
		Assert.Equal(1, Units.GetUnitData(40).isLock);
		Assert.False(Find("Button_Character(Clone)@24").GetComponent<csButtonSelectCharacter>().m_lock.activeSelf);
	}

	[Fact]
	public void PromotionCodesPayOnceAndTheAdTestCodeOpensTheAdTest()
	{
		Load("Title");
		// The first two codes together bring the gold to 80000. Entering a used code or a wrong
		// one adds nothing.
		Do("click OnPromotionBtn", "type m_input <PROMO_CODE_1>", "click OnEnterBtn");
		Assert.Equal("Coupon accepted!\nYour gold has been added.", TextOf("m_result"));
		Do("click OnPromotionBtn", "type m_input <PROMO_CODE_0>", "click OnEnterBtn");
		Assert.Equal(80000, PlayerPrefs.GetInt("WvsM_Gold"));
		Do("click OnPromotionBtn", "type m_input <PROMO_CODE_1>", "click OnEnterBtn");
		Assert.Equal("This coupon has already been used.", TextOf("m_result"));
		Do("click OnPromotionBtn", "type m_input PROMO", "click OnEnterBtn");
		Assert.Equal("Wrong coupon code.\nPlease check it and try again.", TextOf("m_result"));
		Assert.Equal(80000, Play.m_gold);
		// The ad test code switches scenes instead of paying gold.
		Do("click OnPromotionBtn", "type m_input <AD_TEST_CODE>", "click OnEnterBtn");
		Assert.Equal("ADTest", Scene);
	}

	[Fact]
	public void EscapeOnTheTitleTogglesTheQuitPanel()
	{
		Load("Title");
		Do("key Escape");
		Assert.True(Active("m_quitPanel"));
		Do("key Escape");
		Assert.False(Active("m_quitPanel"));
		// On the stage panel, Escape goes back to the title text. A second Escape then opens the
		// quit panel, and its Yes button asks the host to quit.
		Do("click OnStartButton", "key Escape");
		Assert.True(Active("m_titleText"));
		Assert.False(Active("m_panel"));
		Do("key Escape", "click OnQuitYes");
		Assert.True(UnityHost.quitRequested);
	}

	[Fact]
	public void TheReadyTutorialPlaysOnTheFirstVisitOnly()
	{
		OpenReady(1);
		Assert.True(Active("m_tuto2_panel"));
		Do("wait 4");
		Do("click m_tuto3_panel", "wait 1");
		Assert.True(Active("m_tuto4"));
		Do("click m_tuto4", "wait 2");
		Assert.True(Active("m_tuto8_panel"));
		Do("wait 8");
		// The tutorial saves this key once it finishes, so a second visit skips the panel.
		// OnClearTuto deletes the key again.
		Assert.True(PlayerPrefs.HasKey("WvsM_ReadyTuto"));
		Do("click OnBackButton", "wait 1");
		Assert.True(Active("m_tutoBtn"));
		OpenReady(1);
		Do("wait 2");
		Assert.False(Active("m_tuto2_panel"));
		Do("click OnClearTuto");
		Assert.False(PlayerPrefs.HasKey("WvsM_ReadyTuto"));
	}

	[Fact]
	public void TheRewardAdRewardsClosesAndNeedsAFrameToLoadAgain()
	{
		Load("ADTest");
		// One frame must pass after loading before the manager can show an ad.
		UnityHost.Step();
		AdMobManager ads = Find("AdMobManager").GetComponent<AdMobManager>();
		string calls = string.Empty;
		// Both callbacks run inside the show call, reward first and then closed. A second show in
		// the same frame returns false and runs nothing. After one more Step it succeeds again,
		// and a null close callback is accepted.
		Assert.True(ads.ShowRewardAd((s, r) => calls += "reward ", (s, e) => calls += "closed "));
		Assert.Equal("reward closed ", calls);
		Assert.False(ads.ShowRewardAd((s, r) => calls += "again ", (s, e) => calls += "again "));
		UnityHost.Step();
		Assert.True(ads.ShowRewardAd((s, r) => calls += "second ", null));
		Assert.Equal("reward closed second ", calls);
	}
}
