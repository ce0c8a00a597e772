using UnityEngine;
using UnityEngine.UI;

public class TipsWindow: MonoBehaviour
{
	public static TipsWindow instance;
	public GameObject tipsWindow;
	public Text tipsText;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Shows a tip. Type 0 shows texts[0] as it is; any other type fills message typ of the message
	/// table with the texts. Time, place and size are for the engine's layout.
	/// </summary>
	public void SetTips(int typ, string[] texts, int time, float x, float y, int width, int height)
	{
		tipsText.text = typ == 0 ? texts[0] : string.Format(DateFile.instance.massageDate[typ][0], texts);
		tipsWindow.SetActive(true);
	}
}
