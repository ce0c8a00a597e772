using UnityEngine;

/// <summary>An actor in a list, with its three mood faces: neutral, liked and disliked.</summary>
public class SetListActor: MonoBehaviour
{
	public GameObject[] moodFace;
}
