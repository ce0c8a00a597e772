using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The actor window, showing actor acotrId. It holds the health, poison and qi rules that items
/// change. Health and stamina are kept as what the actor is missing (actor fields 11 and 12, out of
/// 13 and 15), so a healthy actor has 0. Poison is kept in actor fields 41 to 46, out of 51 to 56,
/// and qi in field 16.
/// </summary>
public class ActorMenu: MonoBehaviour
{
	public static ActorMenu instance;
	public bool isEnemy;
	public int acotrId;
	public bool cantChanageTeam;
	/// <summary>Equip list filters by item entry 1; index 0 is the "all" filter.</summary>
	public Toggle[] equipToggles;
	public GameObject attChangeWindow;
	public Text attChangeText;
	public Text actorFace;
	public Text actorFavor;
	public void Awake()
	{
		instance = this;
	}
	/// <summary>A positive value heals, so the missing health falls, never below 0 nor above the maximum.</summary>
	public void ChangeHealth(int actorId, int value)
	{
		DateFile.instance.actorsDate[actorId][11] = Mathf.Clamp(Hp(actorId, false) - value, 0, MaxHp(actorId)).ToString();
	}
	/// <summary>Cures come in as negative values. Poison never drops below 0.</summary>
	public void ChangePoison(int actorId, int typ, int value)
	{
		DateFile.instance.actorsDate[actorId][41 + typ] = Mathf.Max(Poison(actorId, typ, false) + value, 0).ToString();
	}
	/// <summary>Changes the actor's qi by value, never below minQi.</summary>
	public void ChangeMianQi(int actorId, int value, int minQi)
	{
		DateFile.instance.actorsDate[actorId][16] = Mathf.Max(DateFile.instance.GetActorValue(actorId, 16, false) + value, minQi).ToString();
	}
	public int Poison(int actorId, int typ, bool applyBonus)
	{
		return DateFile.instance.GetActorValue(actorId, 41 + typ, applyBonus);
	}
	public int MaxPoison(int actorId, int typ)
	{
		return DateFile.instance.GetActorValue(actorId, 51 + typ, true);
	}
	/// <summary>The health the actor is missing.</summary>
	public int Hp(int actorId, bool applyBonus)
	{
		return DateFile.instance.GetActorValue(actorId, 11, applyBonus);
	}
	/// <summary>The stamina the actor is missing.</summary>
	public int Sp(int actorId, bool applyBonus)
	{
		return DateFile.instance.GetActorValue(actorId, 12, applyBonus);
	}
	public int MaxHp(int actorId)
	{
		return DateFile.instance.GetActorValue(actorId, 13, true);
	}
	public int MaxSp(int actorId)
	{
		return DateFile.instance.GetActorValue(actorId, 15, true);
	}
	/// <summary>
	/// Opens the preview of each value that items add to (actor fields 501 to 516 and 601 to 614)
	/// that would change if equipped item A (0 for an empty slot) were replaced by item B (0 for
	/// none), as "field: now -> after" lines.
	/// </summary>
	public void ShowAttChange(int itemA, int itemB)
	{
		string text = "";
		for (int i = 0; i < 30; i++)
		{
			int key = i < 16 ? 501 + i : 601 + i - 16;
			int change = ItemBonus(itemB, key) - ItemBonus(itemA, key);
			if (change != 0)
			{
				int value = DateFile.instance.GetActorValue(acotrId, key, true);
				text += key + ": " + value + " -> " + (value + change) + "\n";
			}
		}
		attChangeText.text = text;
		attChangeWindow.SetActive(true);
	}
	private int ItemBonus(int itemId, int key)
	{
		return itemId > 0 ? int.Parse(DateFile.instance.GetItemDate(itemId, 50000 + key, true)) : 0;
	}
	public void ShowAttChangeEnd()
	{
		attChangeWindow.SetActive(false);
	}
	public void UpdateActorListFace()
	{
		actorFace.text = GetActorFace(acotrId);
	}
	public void UpdateActorListFavor()
	{
		actorFavor.text = DateFile.instance.GetActorDate(acotrId, 21, false);
	}
	/// <summary>An actor's face as drawn here: its name and the names of its equipped items.</summary>
	public string GetActorFace(int actorId)
	{
		string face = DateFile.instance.GetActorDate(actorId, 0, false);
		for (int i = 0; i < 12; i++)
		{
			int itemId = DateFile.instance.GetActorValue(actorId, 301 + i, false);
			if (itemId > 0)
			{
				face += "," + DateFile.instance.GetItemDate(itemId, 0, false);
			}
		}
		return face;
	}
}
