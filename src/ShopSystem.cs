using UnityEngine;
using UnityEngine.UI;

public class ShopSystem: MonoBehaviour
{
	public static ShopSystem instance;
	/// <summary>List filters by item entry 4; index 0 is the "all" filter.</summary>
	public Toggle[] actorItemToggle;
	public Toggle[] shopItemToggle;
	/// <summary>The merchant whose items are the shop's goods.</summary>
	public int shopActorId;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Moves a number of the item into trade list typ from its pair: 0 the actor's goods (the main
	/// actor's items) and 1 the actor's offer, 2 the shop's goods (the merchant's items) and 3 the
	/// shop's offer. The offers are held by item holders -1001 and -1002.
	/// </summary>
	public void ChangeItem(int itemId, int typ, int number)
	{
		int[] holders = new int[] { DateFile.instance.MianActorID(), -1001, shopActorId, -1002 };
		DateFile.instance.ChangeTwoActorItem(holders[typ ^ 1], holders[typ], itemId, number);
	}
}
