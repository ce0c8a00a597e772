using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A dragged object. It may be dropped only on the targets whose dropDesImage it lists.</summary>
public class DragObject: MonoBehaviour
{
	public List<Image> dragDes = new List<Image>();
}
