// Stand-in for the EZ_Pooling package: a scene's pool manager that spawns copies of prefabs and
// reuses the inactive copies it spawned earlier.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
	[Serializable]
	public class PrefabPoolOption
	{
		public Transform prefabTransform;
	}

	public class EZ_PoolManager : MonoBehaviour
	{
		public static EZ_PoolManager Instance;
		public List<PrefabPoolOption> prefabPoolOptions = new List<PrefabPoolOption>();
		[NonSerialized] Dictionary<Transform, List<Transform>> m_spawned = new Dictionary<Transform, List<Transform>>();

		void Awake() { Instance = this; }

		public static Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!Instance.m_spawned.TryGetValue(prefab, out List<Transform> copies))
				Instance.m_spawned[prefab] = copies = new List<Transform>();
			copies.RemoveAll(c => !c);
			Transform t = copies.Find(c => !c.gameObject.activeSelf);
			if (t == null)
			{
				t = Instantiate(prefab.gameObject).transform;
				copies.Add(t);
			}
			t.position = pos;
			t.rotation = rot;
			t.gameObject.SetActive(true);
			return t;
		}
	}
}
