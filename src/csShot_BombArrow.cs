/*
 * An arrow that explodes on its first contact with map geometry or an enemy trigger collider. It
 * disables its collider, shows the optional blast object, hides its body and plays one of sound
 * effects 32 to 34. It then deals full m_dmg to every enemy trigger collider within 폭발범위, pushing
 * along the direction from the arrow to each target. It never calls the base handler, so it does
 * not pierce.
 */
using UnityEngine;

/// <summary>
/// 폭발기능 추가됨
/// </summary>
public class csShot_BombArrow : csShotBase
{
    public GameObject m_bomber;
    public float 폭발범위;
    public GameObject 몸체;

    protected override void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("MapObject") ||
            (c.CompareTag(enemyTag) && c.isTrigger))
        {
            // Switching off the collider keeps this arrow from exploding again on later contacts.
            m_collider.enabled = false;

            if (m_bomber != null)
            {
                m_bomber.SetActive(true);
            }
            몸체.SetActive(false);
            csSingleton<SndManager>.instance.PlaySoundEffect(Random.Range(32, 35));
            Collider[] colliders = Physics.OverlapSphere(transform.position, 폭발범위);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].CompareTag(enemyTag) && colliders[i].isTrigger)
                {
                    colliders[i].GetComponent<csCharacterAI>().GetDamage(
                    m_dmg,
                    colliders[i].transform.position - m_tran.position,
                    DamageType.punch);
                }
            }
        }

    }
}
