using UnityEngine;

public class MakeSystem: MonoBehaviour
{
	public static MakeSystem instance;
	public int mianItemId;
	public int secondItemId;
	public int[] thirdItemId = new int[3];
	public GameObject fixWindow;
	/// <summary>The repair type (item entry 41) the repair window is open for.</summary>
	public int fixTyp;
	public void Awake()
	{
		instance = this;
	}
	public void ShowFixWindow(int typ)
	{
		fixTyp = typ;
		fixWindow.SetActive(true);
	}
}
