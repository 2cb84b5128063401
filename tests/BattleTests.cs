/*
 * Runs battles on the host and checks unit stats, damage, debuffs, shots and the scene's setup.
 * Most tests reach the Battle scene through StartBattle, which writes the stage and the chosen
 * unit indexes onto PlayManager and loads the scene directly. The first test instead clicks its
 * way there from the ready screen and plays the battle to its end. Hold and Shoot pin enemies in
 * place and fire shot prefabs by hand, so UnityHost.Run and UnityHost.Step can time each hit. The
 * assertions read the live csCharacterStat components behind PlayManager's unit lists.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>The battle scene as the ready screen's start button opens it.</summary>
	static void StartBattle(int stage, params int[] picks)
	{
		// The stage and picks are written before the Battle load, so they are in place when that
		// scene is built and its first frame runs.
		if (Scene != "Title") Load("Title");
		Play.m_selectedStageIndex = stage;
		Play.m_selectedWomanIndexes = picks;
		Load("Battle");
	}

	static csCharacterStat Enemy(int i) { return Play.m_enemyUnits[i].GetComponent<csCharacterStat>(); }
	static csCharacterStat Player(int i) { return Play.m_playerUnits[i].GetComponent<csCharacterStat>(); }

	/// <summary>Holds an enemy in place at a point far from the others.</summary>
	static csCharacterStat Hold(int i, Vector3 at)
	{
		// Physics.Step moves only agents that are enabled, so switching the agent off leaves the
		// enemy where it is placed.
		Enemy(i).GetComponent<NavMeshAgent>().enabled = false;
		Enemy(i).transform.position = at;
		return Enemy(i);
	}

	static GameObject Shoot(string shot, Vector3 from, Vector3 force, int dmg)
	{
		// In this engine AddForce changes the velocity at once (force × 0.02 ÷ mass), so the shot
		// is already moving on the next step; ShotStart then gives it its damage.
		GameObject mObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Shot/" + shot), from, Quaternion.identity);
		mObj.GetComponent<Rigidbody>().AddForce(force);
		mObj.GetComponent<csShotBase>().ShotStart(dmg, true);
		return mObj;
	}

	[Fact]
	public void AWholeBattleFromTheReadyScreenEndsOnTheStagePanelWithTheClearAndTheGold()
	{
		OpenReady(1);
		// The @ suffix picks one of several buttons that share a clone name.
		Do("click Button_Character(Clone)@1", "click Button_Character(Clone)@3", "click Button_Character(Clone)@4", "click m_startBtn", "wait 1");
		Assert.Equal("Battle", Scene);
		Assert.Equal(new[] { 20, 22, 23 }, Play.m_selectedWomanIndexes);
		// Up to 90 one-second runs that stop as soon as the scene leaves Battle, so a battle that
		// never ends fails on the Title assertion instead of looping forever.
		for (int i = 0; i < 90 && Scene == "Battle"; i++) UnityHost.Run(1f);
		Assert.Equal("Title", Scene);
		Assert.True(Active("m_panel"));
		Assert.Equal(1, PlayerPrefs.GetInt("WvsM_StageClear_1"));
		Assert.Equal(750, Play.m_gold);
		Assert.Equal(750, PlayerPrefs.GetInt("WvsM_Gold"));
		NoErrors();
	}

	[Fact]
	public void SetUnitStatScalesWithTheLevelAndTheBossMultipliesAfterIt()
	{
		// The table's dot decimals hold on a device whose locale writes a decimal comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Load("Title");
		Units.m_haveUnitIndex[0].curLv = 5;
		StartBattle(5, 20, 21, 22);
		Assert.Equal(208, Player(0).maxHP);
		Assert.Equal(25, Player(0).dmg);
		Assert.Equal(130 + 4, Player(1).maxHP);
		Assert.Equal(5, Enemy(2).level);
		Assert.True(Enemy(2).isBoss);
		Assert.False(Enemy(1).isBoss);
		// The boss's maxHP is 144 × 12 = 1728, and it starts at full health.
		Assert.Equal(144 * 12, Enemy(2).maxHP);
		Assert.Equal(Enemy(2).maxHP, Enemy(2).curHP);
		Assert.Equal(12 * 3, Enemy(2).dmg);
		// Compared to three decimal places because spd is a computed float.
		Assert.Equal(0.5f, Enemy(2).spd, 3);
		Assert.Equal(3f, Enemy(2).range);
		Assert.Equal(30f, Enemy(2).GetComponent<csCharacterAI>().m_corePart.mass);
		Assert.Equal(1.1f, Player(1).atk_coolTime);
	}

	[Fact]
	public void DamageFollowsTheSynastryAndADeathPaysOnce()
	{
		StartBattle(29, 20, 21, 22);
		csCharacterStat sword = Enemy(2);
		int hp = sword.curHP;
		sword.GetComponent<csCharacterAI>().GetDamage(100, Vector3.forward, DamageType.ss);
		// The same 100 damage costs 124 with the ss type and 76 with two_handed (hp − 200 in
		// total); after both hits one debuff is counted.
		Assert.Equal(hp - 124, sword.curHP);
		sword.GetComponent<csCharacterAI>().GetDamage(100, Vector3.forward, DamageType.two_handed);
		Assert.Equal(hp - 200, sword.curHP);
		Assert.Equal(1, sword.debuffCounter);

		int gold = Play.m_gold;
		sword.GetComponent<csCharacterAI>().GetDamage(1000, Vector3.forward, DamageType.punch);
		sword.GetComponent<csCharacterAI>().GetDamage(1000, Vector3.forward, DamageType.punch);
		// After the two killing hits the gold has risen by 754. The unit has left PlayManager's
		// enemy list, lost its tag and had its AI disabled, but the object stays until the run
		// below.
		Assert.Equal(gold + 754, Play.m_gold);
		Assert.Equal(2, Play.m_enemyUnits.Count);
		Assert.Equal("Untagged", sword.tag);
		Assert.False(sword.GetComponent<csCharacterAI>().enabled);
		// Within 6.1 seconds the body is destroyed, which the engine's Object equality reports as
		// == null.
		UnityHost.Run(6.1f);
		Assert.True(sword == null);
	}

	[Fact]
	public void AtMostFiveDebuffsLand()
	{
		StartBattle(1, 20, 21, 22);
		float coolTime = Enemy(0).atk_coolTime;
		// Seven two_handed debuffs leave the counter at five, and the cool time grows by between
		// 0.5 and 1.05 seconds.
		for (int i = 0; i < 7; i++) Enemy(0).SetDebuff(DamageType.two_handed);
		Assert.Equal(5, Enemy(0).debuffCounter);
		Assert.InRange(Enemy(0).atk_coolTime, coolTime + 0.5f, coolTime + 1.05f);
		int dmg = Enemy(0).dmg;
		// Once the cap is reached, a spear debuff leaves dmg as it was.
		Enemy(0).SetDebuff(DamageType.spear);
		Assert.Equal(dmg, Enemy(0).dmg);
	}

	[Theory]
	[InlineData("PenetrationShot", 75)]
	[InlineData("Arrow", 0)]
	public void APiercingArrowKeeps75PercentAndAPlainOneStopsAtItsFirstHit(string shot, int secondHit)
	{
		StartBattle(29, 20, 21, 22);
		// Both enemies stand at x = 50 in the shot's path, 2 and 4 units along z ahead of the
		// point it leaves from.
		csCharacterStat first = Hold(1, new Vector3(50f, 0f, 2f)), second = Hold(2, new Vector3(50f, 0f, 4f));
		int hp1 = first.curHP, hp2 = second.curHP;
		Shoot(shot, new Vector3(50f, 0.5f, 0f), Vector3.forward * 1000f, 100);
		UnityHost.Run(0.5f);
		Assert.Equal(hp1 - 100, first.curHP);
		// secondHit is 75 for the piercing shot and 0 for the plain arrow.
		Assert.Equal(hp2 - secondHit, second.curHP);
	}

	[Fact]
	public void ABombArrowHurtsEveryEnemyInItsBlast()
	{
		StartBattle(29, 20, 21, 22);
		// near is 2 units along x from the shot, behind is 3 units back along z and far is 10
		// units along x.
		csCharacterStat near = Hold(0, new Vector3(52f, 0f, 0f)), behind = Hold(1, new Vector3(50f, 0f, -3f)), far = Hold(2, new Vector3(60f, 0f, 0f));
		int hpNear = near.curHP, hpBehind = behind.curHP, hpFar = far.curHP;
		GameObject bomb = Shoot("BombArrow", new Vector3(50f, 0.05f, 0f), Vector3.zero, 50);
		// In one frame gravity lowers the shot by about 0.011 (a velocity of 9.81 ÷ 30 for 1/30
		// s); that frame's contacts then fire.
		UnityHost.Step();
		Assert.Equal(hpNear - 50, near.curHP);
		Assert.Equal(hpBehind - 50, behind.curHP);
		Assert.Equal(hpFar, far.curHP);
		// The blast object is shown and the 몸체 object is hidden.
		Assert.True(bomb.GetComponent<csShot_BombArrow>().m_bomber.activeSelf);
		Assert.False(bomb.GetComponent<csShot_BombArrow>().몸체.activeSelf);
		// The spent arrow flies on into another enemy without a second blast.
		far.transform.position = bomb.transform.position;
		UnityHost.Step();
		Assert.Equal(hpFar, far.curHP);
		Assert.Equal(hpNear - 50, near.curHP);
	}

	[Fact]
	public void LevelTiersAt200300And500StackSpeedCoolTimeAndRange()
	{
		Load("Title");
		Units.m_haveUnitIndex[0].curLv = 200;
		Units.m_haveUnitIndex[1].curLv = 300;
		Units.m_haveUnitIndex[2].curLv = 500;
		StartBattle(1, 20, 21, 22);
		// Each spd is rounded to three places and then compared within 0.01.
		Assert.Equal(new[] { 6f, 3.1f * 2.6f, 3.2f * 3.38f }, Array.ConvertAll(new[] { 0, 1, 2 }, i => (float)Math.Round(Player(i).spd, 3)), new Tolerance());
		Assert.Equal(new[] { 0.5f, 1.1f * 0.375f, 1.2f * 0.1875f }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Player(i).atk_coolTime), new Tolerance());
		Assert.Equal(new[] { 4f, 4.5f, 6f }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Player(i).range), new Tolerance());
		// The expected damage is truncated twice: 16 + 2.4 × 199 = 493.6 gives 493, and 493 × 1.7
		// = 838.1 gives 838.
		Assert.Equal((int)((int)(16 + 48 / 20f * 199) * 1.7f), Player(0).dmg);
		Assert.Equal(1.5f, Player(0).transform.Find("ROOT").localScale.x);
		Assert.Equal(2f, Player(2).GetComponent<Animator>().speed);
	}

	class Tolerance : System.Collections.Generic.IEqualityComparer<float>
	{
		/// <summary>
		/// Two floats count as equal when they differ by less than 0.01; GetHashCode returns 0 for
		/// every value, so hashing never separates values that Equals would match.
		/// </summary>
		public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01f; }
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void TheBattleSceneTakesTheFogAndShadowLevelsAndFadesIn()
	{
		StartBattle(1, 20, 21, 22);
		// The scene reads the fog and shadow levels when it loads, so the levels changed below
		// take effect only with the reload.
		Assert.True(RenderSettings.fog);
		Assert.Equal(LightShadows.Hard, Find("MainLight").GetComponent<Light>().shadows);
		UnityHost.Run(0.5f);
		// After half a second the fade-in panel's Image is switched off.
		Assert.False(Find("Panel_SceneChange").GetComponent<UnityEngine.UI.Image>().enabled);
		Play.m_fogLevel = 0;
		Play.m_shadowLevel = 2;
		Load("Battle");
		Assert.False(RenderSettings.fog);
		Assert.Equal(LightShadows.None, Find("MainLight").GetComponent<Light>().shadows);
	}

	[Fact]
	public void ThePoolHoldsTheSixSourcesAndPopsActiveCopies()
	{
		StartBattle(2, 20, 21, 22);
		csUnitPoolManager pool = Find("csUnitPoolManager").GetComponent<csUnitPoolManager>();
		// The pool's sources come in this order; PopUnit(5) below takes the last one,
		// man_dualblade04.
		Assert.Equal(new[] { "woman_sword01", "woman_greatsword02", "woman_archer03", "man_greatsword02", "man_archer03", "man_dualblade04" }, Array.ConvertAll(pool.m_sourceUnits, u => u.name));
		Assert.Equal("Player", Play.m_playerUnits[0].tag);
		Assert.Equal("Enemy", Play.m_enemyUnits[2].tag);
		// Players start on the negative z side and enemies on the positive side.
		Assert.True(Play.m_playerUnits[0].transform.position.z < 0f && Play.m_enemyUnits[0].transform.position.z > 0f);
		GameObject spare = pool.PopUnit(5);
		Assert.True(spare.activeSelf);
		// The popped unit is a new copy, not the third enemy already on the field.
		Assert.NotSame(Play.m_enemyUnits[2], spare);
		Assert.Equal("man_dualblade04(Clone)", spare.name);
	}
}
