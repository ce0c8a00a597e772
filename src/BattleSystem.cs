/*
 * Exposes the battle window through a static instance set in Awake.
 */
using UnityEngine;

public class BattleSystem: MonoBehaviour
{
	public static BattleSystem instance;
	public GameObject battleWindow;
	public void Awake()
	{
		instance = this;
	}
}
