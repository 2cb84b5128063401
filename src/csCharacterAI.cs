/*
 * Drives one battle unit. It scales its stats by level, then finds the nearest opposing unit in
 * PlayManager's lists, or the opposing command center when no unit carries the enemy tag. It walks
 * there with a NavMeshAgent and, once in range, attacks on a cooldown. Update either counts down
 * that cooldown or calls FindEnemy again. The hit methods apply damage through the target's
 * GetDamage and, unless they return early, end in AttackDone, which restarts the cooldown and may
 * leave attack mode. GetDamage runs the death path once: it removes the unit from its list, untags
 * it, ragdolls it and destroys it six seconds later.
 */
using UnityEngine;
using UnityEngine.AI;
using EZ_Pooling;
using DG.Tweening;

public class csCharacterAI : MonoBehaviour
{


	public float 색적텀 = 0.5f;

	float m_timer;
	/// <summary>
	/// Built in InitData as the enemy tag plus "CommandCenter", e.g. "PlayerCommandCenter" for an
	/// enemy unit.
	/// </summary>
	string m_enemyCenterTag = string.Empty;

	Transform m_tran, m_arrowStartPos;

	/// <summary>
	/// Keeps the death path in GetDamage to a single run, since later hits keep lowering curHP
	/// below zero.
	/// </summary>
	bool m_isPlayer, m_bAlreadyDied;

	Vector3 m_attackedDirection;

	[SerializeField] string m_enemyTag;
	/// <summary>
	/// May hold the opposing command center, which FindEnemy stores without a csCharacterAI, so the
	/// melee hooks test m_enemyScript before dealing damage.
	/// </summary>
	[SerializeField] GameObject m_curEnemy;

	// the enemy of myself.
	csCharacterAI m_enemyScript;
	NavMeshAgent m_agent;
	NavMeshObstacle m_obst;
	csCharacterStat m_stat;

	Animator m_anim;

	DamageType m_myDmgType;

	bool m_bStartAttack;
	/// <summary>
	/// Set when attack mode ends; the next Update re-enables the agent and restores its speed
	/// instead of searching that frame.
	/// </summary>
	bool m_bSkipOneFrame;

	public Rigidbody m_corePart;
	public int m_myGoldReward;
	/// <summary>
	/// m_cols must be one longer than m_rigids: index 0 is the core part's collider and m_cols[i +
	/// 1] pairs with m_rigids[i] in the death loop.
	/// </summary>
	public Rigidbody[] m_rigids = new Rigidbody[10];
	public Collider[] m_cols = new Collider[11];

	public SkinnedMeshRenderer[] m_renderer;

	/// <summary>
	/// Seconds of hit flash left; GetDamage sets 0.2 and Update counts it down.
	/// </summary>
	float m_dmgTimer;

	MaterialPropertyBlock props_hit;
	/// <summary>
	/// Created only for level 200 and above; Update uses it under the same level check.
	/// </summary>
	MaterialPropertyBlock props_200300500;

	void UnitStart()
	{
		m_stat = GetComponent<csCharacterStat>();
		m_agent = GetComponent<NavMeshAgent>();
		m_anim = GetComponent<Animator>();
		m_obst = GetComponent<NavMeshObstacle>();

		m_tran = transform;

		props_hit = new MaterialPropertyBlock();
		m_renderer[0].GetPropertyBlock(props_hit);

		// Bosses idle with animator speed 0.1 and a smaller avoidance radius, e.g. 1.0 becomes
		// 0.3.
		if ( m_stat.isBoss )
		{
			m_anim.speed = 0.1f;
			m_agent.radius = m_agent.radius * 0.3f;

			m_corePart.GetComponent<Rigidbody>().mass = 30;
			m_corePart.transform.GetComponentInChildren<SphereCollider>().GetComponent<CharacterJoint>().anchor = new Vector3(-0.1f, 0f, 0f);
		}

		m_arrowStartPos = m_tran.Find("Dummy_Shoot");

		ClearAnimation();
		m_anim.SetBool("move", true);

		// Stage 10 at level 100 gives 250 + 10 * 3 * 20 = 850, truncated to int.
		m_myGoldReward = (int)(250 + csSingleton<PlayManager>.instance.m_selectedStageIndex * 3 * (m_stat.level * 0.2f));

		// The tiers stack: speed becomes x2, x2.6, then x3.38 and cooldown x0.5, x0.375, then
		// x0.1875 of base, while each tier overwrites animator speed and rim color.
		if ( m_stat.level >= 200 )
		{
			props_200300500 = new MaterialPropertyBlock();
			m_renderer[0].GetPropertyBlock(props_200300500);
			props_200300500.SetColor("_RimColor", new Color32(2, 171, 227, 0));

			m_tran.Find("ROOT").localScale = new Vector3(1.5f, 1.5f, 1.5f);

			m_anim.speed = 1.35f;
			m_stat.spd = m_stat.spd * 2;

			m_stat.dmg = (int)(m_stat.dmg * 1.7f);
			m_stat.atk_coolTime /= 2;

			// Only short ranges grow: 2 becomes 4, 3 becomes 4.5 (the cap), 3.5 stays.
			if ( m_stat.range <= 3.0f ) m_stat.range = Mathf.Min(4.5f, m_stat.range*2);

			if ( m_stat.level >= 300 )
			{
				props_200300500.SetColor("_RimColor", new Color32(227, 146, 2, 0));

				m_anim.speed = 1.7f;
				m_stat.spd = m_stat.spd * 1.3f;

				m_stat.atk_coolTime *= 0.75f;
			}

			if ( m_stat.level >= 500 )
			{
				props_200300500.SetColor("_RimColor", new Color32(227, 2, 2, 0));

				m_anim.speed = 2.0f;
				m_stat.spd = m_stat.spd * 1.3f;

				m_stat.atk_coolTime = m_stat.atk_coolTime / 2.0f;
			}
		}


		// InitData must run before FindEnemy, which reads the enemy tag and needs the agent
		// enabled.
		InitData();
		FindEnemy();
	}
	// ////////////////////
	void InitData()
	{
		m_agent.enabled = true;

		// The side comes from this object's tag; the opposing tag is what FindEnemy and the hit
		// hooks compare against.
		m_isPlayer = (gameObject.CompareTag("Player"));

		if ( m_isPlayer )
			m_enemyTag = "Enemy";
		else
			m_enemyTag = "Player";

		m_agent.speed = m_stat.spd;

		m_enemyCenterTag = m_enemyTag + "CommandCenter";

		// //////////
		if (m_stat.unitType == "양손")
			m_myDmgType = DamageType.two_handed;
		else if (m_stat.unitType == "창")
			m_myDmgType = DamageType.spear;
		else if (m_stat.unitType == "한손")
			m_myDmgType = DamageType.one_hand;
		else if (m_stat.unitType == "검방")
			m_myDmgType = DamageType.ss;
		else if (m_stat.unitType == "이도류")
			m_myDmgType = DamageType.dual;
		else if (m_stat.unitType == "활")
			m_myDmgType = DamageType.bow;
		else
			m_myDmgType = DamageType.punch;
	}

	/// <summary>
	/// Resets all three bools so the caller can set exactly one state.
	/// </summary>
	void ClearAnimation()
	{
		m_anim.SetBool("move", false);
		m_anim.SetBool("attack", false);
		m_anim.SetBool("idle", false);
	}

	/// <summary>
	/// Half-damage hit per step; only step 1 ends the attack. An out-of-range or untagged target
	/// returns before the step check, so that call does not reach AttackDone.
	/// </summary>
	public void OnWomanSSAttack(int ssStep)
	{
		if ( m_enemyScript )
		{
			if ( Vector3.Distance(m_curEnemy.transform.position, m_tran.position) > m_stat.range )
				return;
			if ( m_enemyScript.CompareTag("Untagged") )
				return;

			csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(22, 32));

			m_enemyScript.GetDamage((int)(m_stat.dmg * 0.5), m_tran.forward, m_myDmgType);
		}

		if ( ssStep == 1 )
			AttackDone();
	}

	public void OnDualBladeAttack(int dualStep)
	{
		if ( m_enemyScript )
		{
			if ( Vector3.Distance(m_curEnemy.transform.position, m_tran.position) > m_stat.range )
				return;
			if ( m_enemyScript.CompareTag("Untagged") )
				return;

			// Integer Random.Range(1, 100) yields 1 to 99, so step 2 hits full on 76..99 (24 in
			// 99); other hits deal a third, e.g. 100 becomes 33.
			if ( dualStep == 2 && Random.Range(1, 100) > 75 )
			{
				csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(6, 9));
				m_enemyScript.GetDamage(m_stat.dmg, m_tran.forward, m_myDmgType);
			}
			else
			{
				if ( m_isPlayer )
					csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(11, 15));
				else
					csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(1, 4));

				m_enemyScript.GetDamage((int)(m_stat.dmg * 0.33f), m_tran.forward, m_myDmgType);
			}
		}

		if ( dualStep == 2 )
			AttackDone();
	}

	public void OnMakeArrow()
	{
		// The sound plays even when the checks below stop the shot.
		csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(35, 41));

		if ( null == m_curEnemy ) return;
		if ( !m_curEnemy.CompareTag(m_enemyTag) ) return;

		// Falls back to the core part and keeps it for later shots.
		if ( null == m_arrowStartPos )
		{
			Debug.LogWarning(name + " : 활 더미가 없음. 임의의 부위에서 발사처리함.");
			m_arrowStartPos = m_corePart.transform;
		}

		GameObject shot = Instantiate(Resources.Load("Prefabs/Shot/" + m_stat.shotPrefab) as GameObject, m_arrowStartPos.position, m_tran.rotation);
		if ( m_stat.isBoss )
		{
			shot.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			shot.GetComponent<Rigidbody>().mass = 3.5f;
		}

		// At range 5, BombArrow is lobbed along forward plus up with 200*5+600 = 1600 (boss:
		// 65*5+400 = 725); other shots fly flat with 100*5+400 = 900.
		if ( m_stat.shotPrefab == "BombArrow" )
		{
			if ( m_stat.isBoss )
				shot.GetComponent<Rigidbody>().AddForce((shot.transform.forward + Vector3.up) * (65 * m_stat.range + 400));
			else
				shot.GetComponent<Rigidbody>().AddForce((shot.transform.forward + Vector3.up) * (200 * m_stat.range + 600));
		}
		else
			shot.GetComponent<Rigidbody>().AddForce(shot.transform.forward * (100 * m_stat.range + 400));
		

		// The projectile receives damage and side and applies them itself.
		shot.GetComponent<csShotBase>().ShotStart(m_stat.dmg, m_isPlayer);

		AttackDone();
	}

	public void OnAttackDamage()
	{
		// These shot types go to OnMakeArrow, which already calls AttackDone, hence the return.
		if ( "PenetrationShot" == m_stat.shotPrefab || m_stat.shotPrefab == "BombArrow")
		{
			OnMakeArrow();
			return;
		}

		if ( m_enemyScript )
		{
			// 공격범위 사거리 체크 -> 이녀석들이 적이 아닌 방어구 콜애더를 때리는 버그가 있었음
			if ( Vector3.Distance(m_curEnemy.transform.position, m_tran.position) > m_stat.range )
				return;
			if ( m_enemyScript.CompareTag("Untagged") )
				return;

			csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(22, 32));

			m_enemyScript.GetDamage(m_stat.dmg, m_tran.forward, m_myDmgType);
		}

		AttackDone();
	}

	/// <summary>
	/// Restarts the cooldown and idles, then leaves attack mode if the target is gone, no longer
	/// enemy-tagged (dead units are Untagged) or out of range.
	/// </summary>
	void AttackDone()
	{
		m_stat.cur_coolTime = m_stat.atk_coolTime;

		ClearAnimation();
		m_anim.SetBool("idle", true);

		// Returns bosses to the slow speed after DoAttack raised it to 0.5.
		if ( m_stat.isBoss )
			m_anim.speed = 0.1f;

		if ( m_curEnemy == null )
		{
			m_enemyScript = null;
			SetAttackMode(false);
			return;
		}

		if ( !m_curEnemy.CompareTag(m_enemyTag) )
		{
			m_curEnemy = null;
			m_enemyScript = null;
			SetAttackMode(false);
			return;
		}

		if ( Vector3.Distance(m_curEnemy.transform.position, m_tran.position) > m_stat.range )
		{
			SetAttackMode(false);
		}
	}

	#region Melee
	// // // // // // DAMAGED
	public void GetDamage(int dmg, Vector3 attackDirection, DamageType dType)
	{
		m_dmgTimer = .2f;

		// The synastry row for the attack type, keyed by the enum's int as a string, names one
		// unitType taking 24% less and one taking 24% more: 100 becomes 76 or 124.
		if (csSingleton<TableManager>.instance.m_synastry.Find_attackTypeEnum(((int)dType).ToString()).lessDmg == m_stat.unitType ) // 약점
			dmg = (int)(dmg - dmg * 0.24f);
		else if (csSingleton<TableManager>.instance.m_synastry.Find_attackTypeEnum(((int)dType).ToString()).moreDmg == m_stat.unitType )
			dmg = (int)(dmg + dmg * 0.24f);

		// Integer range again: 86..99, a 14-in-99 chance, cuts damage to 66%.
		if ( m_stat.unitType == "검방" && Random.Range(1, 100) > 85 ) // 검방 회피
			dmg = (int)(dmg * 0.66f);

		if ( dType == DamageType.two_handed || dType == DamageType.spear )
		{
			m_stat.SetDebuff(dType);
		}

		m_stat.curHP -= dmg;

		if ( dmg < 0 ) dmg = 1;

		if ( m_isPlayer )
			EZ_PoolManager.Spawn(EZ_PoolManager.Instance.prefabPoolOptions[1].prefabTransform, m_tran.position + new Vector3(0f, 1.5f, 0), Quaternion.identity).gameObject.SendMessage("SetValue", dmg, SendMessageOptions.DontRequireReceiver);
		else
			EZ_PoolManager.Spawn(EZ_PoolManager.Instance.prefabPoolOptions[0].prefabTransform, m_tran.position + new Vector3(0f, 1.5f, 0), Quaternion.identity).gameObject.SendMessage("SetValue", dmg, SendMessageOptions.DontRequireReceiver);
		EZ_PoolManager.Spawn(EZ_PoolManager.Instance.prefabPoolOptions[2].prefabTransform, m_tran.position + new Vector3(0f, 1.0f, 0), Quaternion.identity);

		// Removal from PlayManager's list keeps FindEnemy from choosing this unit, and the
		// Untagged tag makes attackers' CompareTag checks drop it.
		if ( m_stat.curHP <= 0 && !m_bAlreadyDied )
		{
			if ( m_isPlayer )
				csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(44, 49));
			else
				csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(49, 53));

			m_bAlreadyDied = true;

			m_obst.enabled = false;
			
			if ( m_isPlayer )
				csSingleton<PlayManager>.instance.m_playerUnits.Remove(gameObject);
			else
				csSingleton<PlayManager>.instance.m_enemyUnits.Remove(gameObject);

			m_agent.speed = 0;
			m_agent.enabled = false;
			gameObject.tag = "Untagged";

			m_attackedDirection = attackDirection;

			// Turns the bones into simulated ragdoll bodies and enables their colliders.
			m_corePart.isKinematic = false;
			m_cols[0].enabled = true;
			for ( int i = 0; i < m_rigids.Length; i++ )
			{
				m_rigids[i].isKinematic = false;
				m_cols[i + 1].enabled = true;
			}

			// Bow kills freeze the root and only nudge the core upward; other kills launch the
			// core along the hit direction plus up, with a random force between PlayManager's two
			// tuning values.
			if ( dType != DamageType.bow )
			{
				m_anim.enabled = false;
				AddForceBaby();
			}
			else
			{
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				AddForceDiedByArrow();
			}

			// Destroyed six seconds after death, independent of the SinkBody timer.
			Destroy(gameObject, 6);

			// gold add
			if ( !m_isPlayer )
			{
				csSingleton<PlayManager>.instance.OnBattleGoldChange(m_myGoldReward);
			}
		}
	}

	void AddForceDiedByArrow()
	{
		m_anim.enabled = false;

		m_corePart.AddForce(Vector3.up);

		// Disabling the component stops Update and triggers OnDisable, which zeroes animator speed
		// and disables the agent.
		this.enabled = false;

		Invoke("SinkBody", Random.Range(3.0f, 8.0f));
	}

	void AddForceBaby()
	{
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

		m_corePart.AddForce((m_attackedDirection + Vector3.up) * Random.Range(csSingleton<PlayManager>.instance.디버그_사망시랙돌날아가는최소값, csSingleton<PlayManager>.instance.디버그_사망시랙돌날아가는최대값));

		this.enabled = false;

		Invoke("SinkBody", Random.Range(3.0f, 8.0f));
	}

	void SinkBody()
	{
		if ( m_corePart )
		{
			m_corePart.GetComponent<Collider>().enabled = false;

			Collider[] cols = m_corePart.GetComponentsInChildren<Collider>();
			for ( int i = 0; i < cols.Length; i++ )
			{
				cols[i].enabled = false;
			}
		}
	}
	#endregion Melee

	void DoAttack()
	{
		ClearAnimation();

		// Integer range 0..9, so the swing sound plays one time in ten.
		if ( Random.Range(0, 10) > 8 ) // attack sound random
		{
			if ( m_isPlayer )
				csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(11, 20));
			else
				csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(1, 6));
		}

		if ( m_stat.isBoss )
			m_anim.speed = 0.5f;

		m_anim.SetBool("attack", true);
	}

	bool IsNearCommandCenter()
	{
		// True past a fixed z line: below -11.45 for player units, above 11.5 for enemy units.
		if ( m_isPlayer )// my base
		{
			if ( m_tran.position.z < -11.45f ) return true;
		}
		else // enemy base
		{
			if ( m_tran.position.z > 11.5f ) return true;
		}
		return false;
	}

	// // // // // // Set Attack Mode
	void SetAttackMode(bool bSet)
	{
		// Same-value calls return here, so the agent and obstacle toggles run only on a change.
		if ( m_bStartAttack == bSet ) return;

		// to attackMode
		m_bStartAttack = bSet;

		// to attack mode
		if ( bSet )
		{
			// There the agent is swapped for a NavMeshObstacle; elsewhere it stays on at speed 0
			// with priority 51.
			if ( IsNearCommandCenter() )
			{
				m_agent.enabled = false;
				m_obst.enabled = true;
			}
			else
			{
				m_agent.enabled = true;
				m_agent.speed = 0f;

				m_agent.avoidancePriority = 51;
			}
		}
		// out of attack mode
		else
		{
			m_obst.enabled = false;

			m_bSkipOneFrame = true;
		}
	}

	// 적 반경에 있는지?
	bool IsAttackMode()
	{
		return m_bStartAttack;
	}

	void Update()
	{
		if ( m_stat.level >= 200 )
		{
			// Rim power swings between 0.6 and 4.6, rising for 0.4 s, then falling for 0.4 s.
			props_200300500.SetFloat("_RimPower", 0.6f + Mathf.PingPong(Time.time * 10f, 4.0f));

			for ( int i = 0; i < m_renderer.Length; i++ )
				m_renderer[i].SetPropertyBlock(props_200300500);
		}
	
		// Runs after the rim glow, so the flash overrides it; the null blocks at the end also
		// clear the rim until the next frame reapplies it.
		if ( m_dmgTimer > 0 && m_renderer[0] )
		{
			m_dmgTimer -= Time.deltaTime;
			if ( m_dmgTimer > 0 )
			{
				props_hit.SetFloat("_GlossRatio", 0.5f);
				for ( int i = 0; i < m_renderer.Length; i++ )
					m_renderer[i].SetPropertyBlock(props_hit);
			}
			else
			{
				for ( int i = 0; i < m_renderer.Length; i++ )
					m_renderer[i].SetPropertyBlock(null);
			}
		}

		if ( null == m_agent ) return;

		// First frame after attack mode ends: stop in place, restore speed and search on the next
		// frame.
		if ( m_bSkipOneFrame )
		{
			m_agent.enabled = true;
			m_agent.SetDestination(m_tran.position);
			m_agent.speed = m_stat.spd;
			m_bSkipOneFrame = false;
			return;
		}

		if ( IsAttackMode() )
		{
			if ( m_curEnemy == null )
			{
				m_enemyScript = null;
				SetAttackMode(false);
				return;
			}

			if ( !m_curEnemy.CompareTag(m_enemyTag) )
			{
				m_curEnemy = null;
				m_enemyScript = null;
				SetAttackMode(false);
				return;
			}

			if ( Vector3.Distance(m_curEnemy.transform.position, m_tran.position) > m_stat.range )
			{
				SetAttackMode(false);
				return;
			}

			// The cooldown only counts down while in range; facing is kept to yaw.
			m_stat.cur_coolTime -= Time.deltaTime;
			m_tran.LookAt(m_curEnemy.transform);
			m_tran.eulerAngles = new Vector3(0f, m_tran.eulerAngles.y, 0f);

			// 공격한다.
			if ( m_stat.cur_coolTime <= 0 )
			{
				// 쿨타임 초기화
				m_stat.cur_coolTime = m_stat.atk_coolTime;

				// 공격한다.
				DoAttack();
			}
		}
		else
		{
			FindEnemy();
		}
	}

	void FindEnemy()
	{
		// 본인이 죽었다면 리턴
		if ( !m_agent.enabled ) return;

		// m_enemyScript is cleared because the command center target is stored without its script.
		if ( null == GameObject.FindGameObjectWithTag(m_enemyTag) )
		{
			m_curEnemy = GameObject.FindGameObjectWithTag(m_enemyCenterTag);
			m_enemyScript = null;
		}
		else
		{
			if ( m_isPlayer )
			{
				// Nearest search; starting at 999 ignores units that far or farther, and ties keep
				// the lower index.
				float nearestDist = 999f;
				int index = -1;

				for ( int i = 0; i < csSingleton<PlayManager>.instance.m_enemyUnits.Count; i++ )
				{
					float tmpDist = Vector3.Distance(csSingleton<PlayManager>.instance.m_enemyUnits[i].transform.position, m_tran.position);
					if ( nearestDist > tmpDist )
					{
						nearestDist = tmpDist;
						index = i;
					}
				}

				if ( index != -1 )
				{
					// 적의 스크립트 컴포넌트 캐싱
					m_curEnemy = csSingleton<PlayManager>.instance.m_enemyUnits[index];
					m_enemyScript = m_curEnemy.GetComponent<csCharacterAI>();

					ClearAnimation();
					m_anim.SetBool("idle", true);

					// In range: enter attack mode and stop; otherwise fall through to walking
					// toward the target.
					if ( nearestDist <= m_stat.range )
					{
						SetAttackMode(true);
						return;
					}
				}
			}
			else // 적군의 찾기
			{
				float nearestDist = 999f;
				int index = -1;

				for ( int i = 0; i < csSingleton<PlayManager>.instance.m_playerUnits.Count; i++ )
				{
					float tmpDist = Vector3.Distance(csSingleton<PlayManager>.instance.m_playerUnits[i].transform.position, m_tran.position);
					if ( nearestDist > tmpDist )
					{
						nearestDist = tmpDist;
						index = i;
					}
				}

				if ( index != -1 )
				{
					// 적의 스크립트 컴포넌트 캐싱
					m_curEnemy = csSingleton<PlayManager>.instance.m_playerUnits[index];
					m_enemyScript = m_curEnemy.GetComponent<csCharacterAI>();

					ClearAnimation();
					m_anim.SetBool("idle", true);

					if ( nearestDist <= m_stat.range )
					{
						SetAttackMode(true);
						return;
					}
				}
			}
		}

		SetAttackMode(false);

		if ( !m_anim.GetBool("move") )
		{
			ClearAnimation();
			m_anim.SetBool("move", true);
		}


		// FindEnemy runs every frame outside attack mode, so the destination keeps following the
		// target.
		SetAvoidancePriorityLevel(csSingleton<PlayManager>.instance.디버그_길찾기_유닛끼리밀어내는정도);
		m_agent.SetDestination(m_curEnemy.transform.position);
	}

	// 0면 X, 1면 경로 변경
	void SetAvoidancePriorityLevel(int level)
	{
		// Level 2 cycles 52, 51, 50, 52 across calls; level 1 toggles 50 and 51; level 0 fixes 50;
		// any other value leaves the priority unchanged.
		if ( level == 2 )
		{
			if ( m_agent.avoidancePriority > 50 )
			{
				m_agent.avoidancePriority--;
			}
			else
			{
				m_agent.avoidancePriority = 52;
			}
		}
		else if ( level == 1 )
		{
			if ( m_agent.avoidancePriority == 50 )
			{
				m_agent.avoidancePriority = 51;
			}
			else
			{
				m_agent.avoidancePriority = 50;
			}
		}
		else if ( level == 0 )
		{
			m_agent.avoidancePriority = 50;
		}
	}

	void OnDisable()
	{
		// Clears per-renderer blocks on every disable, including the death path.
		if ( m_renderer[0] )
		{
			for ( int i = 0; i < m_renderer.Length; i++ )
				m_renderer[i].SetPropertyBlock(null);
		}

		if ( m_anim )
			m_anim.speed = 0;

		if ( m_agent )
			m_agent.enabled = false;
	}
}
