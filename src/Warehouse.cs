using UnityEngine;
using UnityEngine.UI;

public class Warehouse: MonoBehaviour
{
	public static Warehouse instance;
	/// <summary>List filters by item entry 4; index 0 is the "all" filter.</summary>
	public Toggle[] warehouseItemToggle;
	public Toggle[] actorItemToggle;
	public void Awake()
	{
		instance = this;
	}
}
