/*
 * A unit's combat stats live on a Unity component. SetUnitStat fills them from the unit table row
 * matching the squad's prefab name, scales hp and damage by level, applies boss multipliers, and
 * then sends UnitStart so other components on the same GameObject read the finished values.
 * SetDebuff later weakens damage or slows attacks.
 */
using UnityEngine;

public class csCharacterStat : MonoBehaviour {

    public bool is원거리;
    public bool isBoss;

    public int maxHP;
    public int curHP;
    public float spd; //1초에 가는 거리

    public int dmg;

    public float range; //사정거리

    public float atk_coolTime; //공격 쿨타임 
    public float cur_coolTime; //공격 쿨타임 

    public string unitType;

    public string shotPrefab;
    public int level = 1;

    public string unitName;

    public int debuffCounter;

    public void SetDebuff(DamageType dType)
    {
        // Five debuffs can apply, counter values 0 through 4; after that further calls do nothing.
        if (debuffCounter > 4) return;
        switch (dType)
        {
            case DamageType.spear:
                debuffCounter++;
                // Integer Random.Range excludes its upper bound, so this subtracts 2 to 6 times
                // level; at level 2 that is 4 to 12, and damage never drops below the level.
                dmg -= Random.Range(2, 7) * level;
                dmg = Mathf.Max(level, dmg);                
                break;
            case DamageType.two_handed:
                debuffCounter++;
                atk_coolTime += Random.Range(0.1f, 0.21f);
                break;
            default:
                debuffCounter++;
                break;
        }
    }
    public void SetUnitStat(_squard unitData) { 

        level = unitData.curLv;

        isBoss = unitData.isBoss;

        unitName = unitData.prefabName.Replace("(Clone)", string.Empty);
        // "woman_" is stripped before "man_" because "man_" sits inside it and would otherwise
        // leave "wo" behind.
        unitName = unitName.Replace("woman_", string.Empty);
        unitName = unitName.Replace("man_", string.Empty);
        unitName = unitName.Replace("Advanced", string.Empty);
        unitName = unitName + "LOD3";

        // Invariant culture keeps "." as the decimal separator whatever the device locale; a
        // malformed table value throws here.
        atk_coolTime = float.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).atkCooltime, System.Globalization.CultureInfo.InvariantCulture);
        cur_coolTime = atk_coolTime * 0.5f; //시작을 하는 순간 쿨타임을 세팅. 
        range = float.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).range, System.Globalization.CultureInfo.InvariantCulture);//사정거리
        spd = float.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).spd, System.Globalization.CultureInfo.InvariantCulture);//1초당 이동거리
        unitType = csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).type;
        maxHP = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).minHp);

        curHP = maxHP;
        dmg = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).minAtk);
        shotPrefab = csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).shotPrefab;

        if(level > 1 ) {

            int minHP = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).minHp);
            int maxHP = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).maxHp);  

            // Level 21 reaches the table maximum; with minHp 100 and maxHp 300, level 5 gives 100
            // + 10 × 4 = 140.
            float term = (maxHP - minHP) / 20f;
            this.maxHP = (int)(minHP + term * (level - 1));
            curHP = this.maxHP;

            int minATK = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).minAtk);
            int maxATK = int.Parse(csSingleton<TableManager>.instance.m_unitTable.Find_prefabName(unitData.prefabName).maxAtk);  

            float termATK = (maxATK - minATK) / 20f;
            this.dmg = (int)(minATK + termATK * (level - 1));    
        }

        if(isBoss) {
            this.maxHP = this.maxHP * 12;
            curHP = this.maxHP;
            dmg = dmg * 3;
            spd = spd * 0.2f;
            // Bosses get at least range 3, so range 2 becomes 3 while range 4 becomes 8.
            if(range < 3) {
                range = 3;
            } else {
                range = range * 2;
            }
        }

        // DontRequireReceiver avoids an error when no component handles UnitStart.
        SendMessage("UnitStart", SendMessageOptions.DontRequireReceiver);
        
    }

}
