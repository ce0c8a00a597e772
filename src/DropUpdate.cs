using UnityEngine;

public class DropUpdate: MonoBehaviour
{
	public static DropUpdate instance;
	/// <summary>The drop type of the last drop, for the lists to redraw.</summary>
	public int updateId;
	public void Awake()
	{
		instance = this;
	}
}
