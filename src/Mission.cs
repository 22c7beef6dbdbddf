/// <summary>
/// One mission: reach amount of its type. SCORE and RUN arrive as running totals and UPGRADE_* as
/// the level held before the upgrade, so those keep the highest value sent; the others add it.
/// </summary>
[System.Serializable]
public class Mission {
	public EMission type;
	public int amount;
	public int count;

	public float GetFill() {
		return UnityEngine.Mathf.Min((float)count / amount, 1);
	}

	public bool CheckComplete() {
		return count >= amount;
	}

	public void AddValue(EMission _type, int value) {
		if(_type != type)
			return;
		if(type == EMission.SCORE || type == EMission.RUN || (type >= EMission.UPGRADE_TANK && type <= EMission.UPGRADE_COPTER))
			count = UnityEngine.Mathf.Max(count, value);
		else
			count += value;
	}
}
