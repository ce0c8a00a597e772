using UnityEngine;

public class BookShopSystem: MonoBehaviour
{
	public static BookShopSystem instance;
	/// <summary>The merchant whose books are the shop's goods.</summary>
	public int shopActorId;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Moves a number of the book into trade list typ from its pair, as ShopSystem.ChangeItem does;
	/// the offers are held by item holders -1003 and -1004.
	/// </summary>
	public void ChangeItem(int itemId, int typ, int number)
	{
		int[] holders = new int[] { DateFile.instance.MianActorID(), -1003, shopActorId, -1004 };
		DateFile.instance.ChangeTwoActorItem(holders[typ ^ 1], holders[typ], itemId, number);
	}
}
