using UnityEngine;
using UnityEngine.UI;

public class StartBattle: MonoBehaviour
{
	public static StartBattle instance;
	/// <summary>The faces of the team's battlers, one a team slot.</summary>
	public Text[] battlerFace;
	public void Awake()
	{
		instance = this;
	}
	public void UpdateBattlerFace()
	{
		for (int i = 0; i < battlerFace.Length; i++)
		{
			int actorId = DateFile.instance.acotrTeamDate[i];
			battlerFace[i].text = actorId > 0 ? ActorMenu.instance.GetActorFace(actorId) : "";
		}
	}
}
