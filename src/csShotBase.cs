/*
 * Base behaviour for projectiles. ShotStart must run first: it stores the damage, picks which tag
 * counts as the enemy, caches components and schedules destruction after 3 seconds. On trigger
 * contact, map objects stop the projectile. An enemy takes damage, after which the damage shrinks
 * for the next hit or, unless 관통샷 is set, the projectile stops.
 */
using UnityEngine;

#region 플레이어가 쏘는 화살

public class csShotBase : MonoBehaviour
{
    [SerializeField]
    protected int m_dmg;

    protected Collider m_collider;
    protected Rigidbody m_rigid;
    protected Transform m_tran;

    protected string enemyTag = string.Empty;
    protected string myTeamTag = string.Empty;
    public bool 관통샷;

    public virtual void ShotStart(int dmg, bool playerShot)
    {
        m_dmg = dmg;
        if (playerShot)
        {
            enemyTag = "Enemy";
            myTeamTag = "Player";
        }
        else
        {
            enemyTag = "Player";
            myTeamTag = "Enemy";
        }

        m_collider = GetComponent<Collider>();
        m_rigid = GetComponent<Rigidbody>();
        m_tran = transform;

        Destroy(gameObject, 3);
    }

    protected virtual void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("MapObject"))
        {
            m_collider.enabled = false;
            m_rigid.velocity = Vector3.zero;
        }
        else if (c.CompareTag(enemyTag))
        {
            // Zero damage marks a spent projectile, so it cannot hit again.
            if (m_dmg == 0)
            {
                return;
            }

            c.GetComponent<csCharacterAI>().GetDamage(
                m_dmg,
                m_tran.forward,
                DamageType.bow);

            // Each hit keeps 75% of the damage, for example 10 → 7 → 5 → 3 → 2. The next hit
            // computes 1, which is raised to 2 and makes the collider solid.
            m_dmg = (int)(m_dmg * 0.75f);
            if (m_dmg < 2)
            {
                m_collider.isTrigger = false;
                m_dmg = 2;
            }

            if (!관통샷)
            {
                m_collider.enabled = false;
                m_rigid.velocity = Vector3.zero;
                m_dmg = 0;
            }
        }
    }

}

#endregion
