using UnityEngine;

/// <summary>Battle values of an actor, from its data.</summary>
public class BattleVaule: MonoBehaviour
{
	public static BattleVaule instance;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>The technique's special damage (technique entry 8) at the power the actor uses it with.</summary>
	public int SetGongFaSpDamage(int actorId, int gongFaId)
	{
		return int.Parse(DateFile.instance.gongFaDate[gongFaId][8]) * DateFile.instance.GetGongFaUsePower(actorId, gongFaId) / 100;
	}
	/// <summary>Defence of kind typ 0 to 5 (actor fields 81 to 86) plus addValue.</summary>
	/// <param name="withEquip">Counts the equipped items' bonus.</param>
	/// <param name="isEnemy">The battle side; both sides read the same data.</param>
	public int GetDeferDefuse(bool withEquip, int actorId, bool isEnemy, int typ, int addValue)
	{
		return DateFile.instance.GetActorValue(actorId, 81 + typ, withEquip) + addValue;
	}
	/// <summary>Move speed (actor field 1109, around 100) plus addValue.</summary>
	/// <param name="isEnemy">The battle side, and inBattle whether a battle runs; both read the same data.</param>
	/// <param name="withEquip">Counts the equipped items' bonus.</param>
	public int GetMoveSpeed(bool isEnemy, int actorId, bool inBattle, bool withEquip, int addValue)
	{
		return DateFile.instance.GetActorValue(actorId, 1109, withEquip) + addValue;
	}
}
