/*
 * Object pool for six unit slots. Sources are registered by slot 0 to 5, then InitPool
 * instantiates poolSize inactive copies of each into its own stack. PopUnit activates one copy and
 * hands it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csUnitPoolManager : MonoBehaviour
{
    Dictionary<int, Stack<GameObject>> m_pool;
    public int poolSize = 90;
    public void RegisterSourceUnit(GameObject sourceUnit ,int unitIndexInThisGame)
    {
        m_sourceUnits[unitIndexInThisGame] = sourceUnit;
    }

    public GameObject[] m_sourceUnits = new GameObject[6];
    
    public void InitPool()
    {
        m_pool = new Dictionary<int, Stack<GameObject>>();
        for (int i = 0; i < 6; i++)
        {
            m_pool.Add(i, new Stack<GameObject>());
            for (int j = 0; j < poolSize; j++)
            {
                GameObject unit = Instantiate(m_sourceUnits[i]);
                unit.SetActive(false);
                m_pool[i].Push(unit);
            }
        }
    }


    public GameObject PopUnit(int unitIndexInThisGame)
    {
        // Stack.Pop throws once all of a slot's poolSize copies have been handed out.
        GameObject unit = m_pool[unitIndexInThisGame].Pop();
        unit.SetActive(true);
        return unit;
    }

}
