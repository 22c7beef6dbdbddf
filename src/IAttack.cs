/*
 * Two IAttack implementations whose Attack only logs which kind ran.
 */
using UnityEngine;

interface IAttack {
	void Attack();
}
public class MeleeAttack:IAttack{
	public void Attack() {
		Debug.Log("MeleeAttack");
	}
}
public class RangeAttack:IAttack{
	public void Attack() {
		Debug.Log("RangeAttack");
	}
}
