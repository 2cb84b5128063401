/// <summary>
/// A player unit's table index, current level, and lock state (1 means locked).
/// </summary>
public struct _unitData {
	public int unitIndex;
	public int curLv;
	public int isLock;
}
