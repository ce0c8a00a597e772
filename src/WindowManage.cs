using UnityEngine;

public class WindowManage: MonoBehaviour
{
	public static WindowManage instance;
	/// <summary>The information window that hovering over an object opens.</summary>
	public GameObject informationWindow;
	public void Awake()
	{
		instance = this;
	}
	public void WindowSwitch(bool on)
	{
		informationWindow.SetActive(on);
	}
}
