using UnityEngine;
using UnityEngine.UI;

public class WorldMapSystem: MonoBehaviour
{
	public static WorldMapSystem instance;
	public int targetPlaceId;
	public Text playerFace;
	public GameObject movePath;
	public void Awake()
	{
		instance = this;
	}
	public void UpdateWorldMapPlayer()
	{
		playerFace.text = ActorMenu.instance.GetActorFace(DateFile.instance.MianActorID());
	}
	/// <summary>Shows the path to placeId, and none when no place (0) is the target.</summary>
	public void UpdateMovePath(int placeId)
	{
		movePath.SetActive(placeId != 0);
	}
}
