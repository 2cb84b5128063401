/// <summary>
/// One battle slot: unit prefab, level, and boss flag for enemies.
/// </summary>
public struct _squard {
	public int curLv;
	public bool isBoss;
	public string prefabName;
}
