/*
 * Keeps one shared instance, set in Awake, that shows or hides tutorial windows by their index.
 */
using UnityEngine;

public class Teaching: MonoBehaviour
{
	public static Teaching instance;
	public GameObject[] teachingWindows;
	public void Awake()
	{
		instance = this;
	}
	public void SetTeachingWindow(int index)
	{
		teachingWindows[index].SetActive(true);
	}
	public void RemoveTeachingWindow(int index)
	{
		teachingWindows[index].SetActive(false);
	}
}
