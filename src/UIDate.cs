using UnityEngine;

public class UIDate: MonoBehaviour
{
	public static UIDate instance;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>Changes the actor's resource typ (actor fields 401 and up) by value.</summary>
	/// <param name="canNegative">Whether the resource may fall below 0.</param>
	public void ChangeResource(int actorId, int typ, int value, bool canNegative)
	{
		int resource = DateFile.instance.GetActorValue(actorId, 401 + typ, false) + value;
		DateFile.instance.actorsDate[actorId][401 + typ] = (canNegative ? resource : Mathf.Max(resource, 0)).ToString();
	}
}
