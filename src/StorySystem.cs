using UnityEngine;

public class StorySystem: MonoBehaviour
{
	public static StorySystem instance;
	/// <summary>The food item in use, 0 for none.</summary>
	public int useFoodId;
	public void Awake()
	{
		instance = this;
	}
}
