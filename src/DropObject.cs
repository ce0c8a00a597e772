/*
 * Handles drop targets for UI drag and drop. Each DropObject has a numeric dropObjectTyp that
 * picks what a drop does: equipping, unequipping or giving items, using consumables, merging
 * items, filling team or crafting slots, or moving items to warehouse and shop panels. Unity's
 * EventSystem calls OnPointerEnter, OnDrop and OnPointerExit, and each of them acts only when
 * GetDropDes shows that the dragged DragObject lists this target's dropDesImage. All three do
 * nothing while the battle window is active. Enter tints containerImage and may show a stat
 * preview, while exit and drop restore the colour captured in OnEnable; ids are parsed from the
 * comma-separated names of the dragged object and of this GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropObject: MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Image that a DragObject must list in its dragDes for this target to accept the drag.
	/// </summary>
	public Image dropDesImage;
	public Image containerImage;
	/// <summary>
	/// Selects the branch in OnDrop, OnPointerEnter and OnPointerExit; on drop, a value with no
	/// case still restores the colour, plays the sound and records updateId.
	/// </summary>
	public int dropObjectTyp;
	/// <summary>
	/// Colour read from containerImage when the component is enabled; the highlight overwrites the
	/// image colour, so this field is what exit and drop restore.
	/// </summary>
	private Color normalColor;
	private readonly Color highlightColor = Color.white;
	public void OnEnable()
	{
		if (containerImage != null)
		{
			normalColor = containerImage.color;
		}
	}
	/// <summary>
	/// Names are split on commas and read with int.Parse, so a name without the expected parts
	/// throws. A return inside a case skips the sound, WindowSwitch and updateId steps at the end,
	/// but the colour has already been restored by then.
	/// </summary>
	public void OnDrop(PointerEventData eventData)
	{
		if (containerImage == null || BattleSystem.instance.battleWindow.activeSelf)
		{
			return;
		}
		List<Image> dropDes = GetDropDes(eventData);
		if (dropDes != null && dropDes.Contains(dropDesImage))
		{
			// Sound played at the end; only case 401 changes it.
			int soundId = 8;
			int mainActorId = DateFile.instance.MianActorID();
			// Restored before the switch, so cases that return early still clear the highlight.
			containerImage.color = normalColor;
			switch (dropObjectTyp)
			{
			case 0:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				// Target slot index comes from this object's own name.
				int slotId = int.Parse(base.name.Split(',')[1]);
				// When the dragged name has more than two parts, its second part is used as
				// another slot index and the two slot values are swapped; otherwise the dragged id
				// is equipped into the target slot. Both values are read before either write, so
				// neither is overwritten.
				if (eventData.pointerDrag.gameObject.name.Split(',').Length > 2)
				{
					int targetSlotItem = int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, slotId, false));
					int dragSlotItem = int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]), false));
					DateFile.instance.actorsDate[ActorMenu.instance.acotrId][int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1])] = targetSlotItem.ToString();
					DateFile.instance.actorsDate[ActorMenu.instance.acotrId][slotId] = dragSlotItem.ToString();
				}
				else
				{
					DateFile.instance.SetActorEquip(ActorMenu.instance.acotrId, slotId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]));
				}
				// Moves the teaching sequence from step 101 to 102 and changes its windows.
				if (DateFile.instance.teachingOpening == 101)
				{
					DateFile.instance.teachingOpening = 102;
					Teaching.instance.RemoveTeachingWindow(2);
					Teaching.instance.RemoveTeachingWindow(4);
					Teaching.instance.SetTeachingWindow(5);
				}
				// Refreshes the actor list face, the world map player and the move path after the
				// equipment change, and sets needUpdateFace for a later refresh.
				ActorMenu.instance.UpdateActorListFace();
				WorldMapSystem.instance.UpdateWorldMapPlayer();
				WorldMapSystem.instance.UpdateMovePath(WorldMapSystem.instance.targetPlaceId);
				DateFile.instance.needUpdateFace = true;
				break;
			}
			case 1:
			{
				// Unequipping is also blocked while teachingOpening is anything but 0.
				if (ActorMenu.instance.isEnemy || DateFile.instance.teachingOpening != 0)
				{
					return;
				}
				// Here the dragged name holds the slot index; the item id is read from that slot
				// before SetActorEquip writes 0 into it.
				int itemId = int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]), false));
				// Unless toggle 0 is on, switches the filter to the toggle indexed by the item's
				// field 1.
				if (!ActorMenu.instance.equipToggles[0].isOn)
				{
					ActorMenu.instance.equipToggles[int.Parse(DateFile.instance.GetItemDate(itemId, 1, true))].isOn = true;
				}
				DateFile.instance.SetActorEquip(ActorMenu.instance.acotrId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]), 0);
				ActorMenu.instance.UpdateActorListFace();
				WorldMapSystem.instance.UpdateWorldMapPlayer();
				WorldMapSystem.instance.UpdateMovePath(WorldMapSystem.instance.targetPlaceId);
				// The battler face is refreshed only while battleStart is set.
				if (DateFile.instance.battleStart)
				{
					StartBattle.instance.UpdateBattlerFace();
				}
				DateFile.instance.needUpdateFace = true;
				break;
			}
			case 2:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				// The receiving actor id comes from the name of containerImage's parent, which
				// also holds the SetListActor used below.
				int actorID = int.Parse(containerImage.transform.parent.gameObject.name.Split(',')[1]);
				// When team changes are locked, both the giver (acotrId) and the receiver must be
				// in acotrTeamDate; otherwise a tip names the actor who is missing and nothing is
				// given.
				if (ActorMenu.instance.cantChanageTeam)
				{
					if (!DateFile.instance.acotrTeamDate.Contains(ActorMenu.instance.acotrId))
					{
						TipsWindow.instance.SetTips(0, new string[1]
						{
							DateFile.instance.SetColoer(20008, DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, 0, false)) + DateFile.instance.massageDate[304][0]
						}, 180, -770f, 365f, 400, 100);
						return;
					}
					if (!DateFile.instance.acotrTeamDate.Contains(actorID))
					{
						TipsWindow.instance.SetTips(0, new string[1]
						{
							DateFile.instance.SetColoer(20008, DateFile.instance.GetActorDate(actorID, 0, false)) + DateFile.instance.massageDate[304][1]
						}, 180, -400f, 315f, 400, 100);
						return;
					}
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Items given by the main actor, or items already in giveItemsDate for the giver,
				// are only recorded through AddGiveItems; any other item costs the giver favour.
				if (ActorMenu.instance.acotrId == mainActorId || (DateFile.instance.giveItemsDate.ContainsKey(ActorMenu.instance.acotrId) && DateFile.instance.giveItemsDate[ActorMenu.instance.acotrId].ContainsKey(itemId)))
				{
					DateFile.instance.AddGiveItems(actorID, itemId);
				}
				else
				{
					// The favour cost starts at the item's field 102. It doubles once if the item
					// type (field 5) equals the giver's field 202, and again if the giver's field
					// 27 is non-zero, so 10 becomes 20, then 40. The cost is added to the giver's
					// field 210 and taken off the giver's favour.
					int itemType = int.Parse(DateFile.instance.GetItemDate(itemId, 5, true));
					int itemFavor = int.Parse(DateFile.instance.GetItemDate(itemId, 102, true));
					int givenValue = int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, 210, false));
					int favorCost = itemFavor;
					if (itemType == int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, 202, false)))
					{
						favorCost *= 2;
					}
					if (int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, 27, false)) != 0)
					{
						favorCost *= 2;
					}
					DateFile.instance.actorsDate[ActorMenu.instance.acotrId][210] = (givenValue + favorCost).ToString();
					DateFile.instance.ChangeFavor(ActorMenu.instance.acotrId, -favorCost, false, false);
					// A receiver other than the main actor reacts by item type. A match with its
					// field 202 doubles the favour gained and sets mood from field 103. A match
					// with field 203 costs 100 favour and gives no gain. Any other type sets mood
					// from half of field 103.
					if (actorID != mainActorId)
					{
						int moodIndex = 0;
						if (itemType == int.Parse(DateFile.instance.GetActorDate(actorID, 202, false)))
						{
							itemFavor *= 2;
							DateFile.instance.SetActorMood(actorID, int.Parse(DateFile.instance.GetItemDate(itemId, 103, true)), 100, false);
							DateFile.instance.actorsDate[actorID][207] = "1";
							moodIndex = 1;
						}
						else if (itemType == int.Parse(DateFile.instance.GetActorDate(actorID, 203, false)))
						{
							DateFile.instance.ChangeFavor(actorID, -100, false, false);
							DateFile.instance.actorsDate[actorID][208] = "1";
							moodIndex = 2;
						}
						else
						{
							DateFile.instance.SetActorMood(actorID, int.Parse(DateFile.instance.GetItemDate(itemId, 103, true)) / 2, 100, false);
						}
						// moodIndex 2 means the field 203 branch, which already lowered favour, so
						// the gain is skipped.
						if (moodIndex != 2)
						{
							DateFile.instance.ChangeFavor(actorID, itemFavor, false, false);
						}
						// Shows only the face at moodIndex. Each Graphic in it is set to full
						// alpha at once, then faded to zero over five seconds, ignoring time
						// scale.
						GameObject[] moodFace = containerImage.transform.parent.GetComponent<SetListActor>().moodFace;
						for (int j = 0; j < moodFace.Length; j++)
						{
							bool show = j == moodIndex;
							moodFace[j].SetActive(show);
							if (show)
							{
								foreach (Component component in moodFace[j].GetComponentsInChildren<Component>())
								{
									if (component is Graphic)
									{
										(component as Graphic).CrossFadeAlpha(1f, 0f, true);
										(component as Graphic).CrossFadeAlpha(0f, 5f, true);
									}
								}
							}
						}
					}
				}
				// Reached on both the recorded path and the favour path; moves the item from giver
				// to receiver, then refreshes the favour display.
				DateFile.instance.ChangeTwoActorItem(ActorMenu.instance.acotrId, actorID, itemId, 1, -1);
				ActorMenu.instance.UpdateActorListFavor();
				break;
			}
			case 3:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// A positive field 2012 is added to the main actor's field 706, and the item is
				// removed with a tip. Otherwise the item changes acotrId's health and poisons, and
				// ChangeItemHp takes one use. The bonus goes to the main actor even when acotrId
				// is another actor.
				int bonus = int.Parse(DateFile.instance.GetItemDate(itemId, 2012, true));
				if (bonus > 0)
				{
					DateFile.instance.actorsDate[mainActorId][706] = (int.Parse(DateFile.instance.GetActorDate(mainActorId, 706, false)) + bonus).ToString();
					DateFile.instance.LoseItem(ActorMenu.instance.acotrId, itemId, 1, true, true);
					TipsWindow.instance.SetTips(21, new string[2]
					{
						DateFile.instance.SetColoer(20001 + int.Parse(DateFile.instance.GetItemDate(itemId, 8, true)), DateFile.instance.GetItemDate(itemId, 0, false)),
						bonus.ToString()
					}, 300, -770f, 325f, 400, 100);
				}
				else
				{
					ActorMenu.instance.ChangeHealth(ActorMenu.instance.acotrId, int.Parse(DateFile.instance.GetItemDate(itemId, 13, true)));
					// Fields 71 to 76 map to poison indexes 0 to 5, each applied at ten times its
					// value; fields that are zero are skipped.
					for (int i = 0; i < 6; i++)
					{
						int poison = int.Parse(DateFile.instance.GetItemDate(itemId, 71 + i, true));
						if (poison != 0)
						{
							ActorMenu.instance.ChangePoison(ActorMenu.instance.acotrId, i, poison * 10);
						}
					}
					DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, itemId, -1, 0, true);
				}
				break;
			}
			case 4:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// For each of the six poison indexes, field 61+k is applied at five times its
				// value. Field 71+k is applied at ten times, or at face value when the item's
				// field 4 is 4; for example, 3 in field 72 gives 30, or 3.
				for (int k = 0; k < 6; k++)
				{
					int poisonCure = int.Parse(DateFile.instance.GetItemDate(itemId, 61 + k, true));
					if (poisonCure != 0)
					{
						ActorMenu.instance.ChangePoison(ActorMenu.instance.acotrId, k, poisonCure * 5);
					}
					int poison = int.Parse(DateFile.instance.GetItemDate(itemId, 71 + k, true));
					if (poison != 0)
					{
						int factor = 10;
						if (int.Parse(DateFile.instance.GetItemDate(itemId, 4, true)) == 4)
						{
							factor = 1;
						}
						ActorMenu.instance.ChangePoison(ActorMenu.instance.acotrId, k, poison * factor);
					}
				}
				// Items whose field 6 is 1 are removed outright; others lose one use through
				// ChangeItemHp.
				if (int.Parse(DateFile.instance.GetItemDate(itemId, 6, true)) == 1)
				{
					DateFile.instance.LoseItem(ActorMenu.instance.acotrId, itemId, 1, true, true);
				}
				else
				{
					DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, itemId, -1, 0, true);
				}
				break;
			}
			case 5:
				// An actor already in acotrTeamDate is refused, so this path never adds the same
				// actor twice; the slot index comes from this object's name.
				if (DateFile.instance.acotrTeamDate.Contains(int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1])))
				{
					return;
				}
				DateFile.instance.acotrTeamDate[int.Parse(base.name.Split(',')[1])] = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				break;
			case 6:
				// Here the dragged name's second part is the team slot index, which is set to -1.
				DateFile.instance.acotrTeamDate[int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1])] = -1;
				break;
			case 7:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Field 39 times ten goes to ChangeMianQi; poisons follow the same ten-times rule
				// as the other cases, then one use is taken.
				ActorMenu.instance.ChangeMianQi(ActorMenu.instance.acotrId, int.Parse(DateFile.instance.GetItemDate(itemId, 39, true)) * 10, 5);
				for (int l = 0; l < 6; l++)
				{
					int poison = int.Parse(DateFile.instance.GetItemDate(itemId, 71 + l, true));
					if (poison != 0)
					{
						ActorMenu.instance.ChangePoison(ActorMenu.instance.acotrId, l, poison * 10);
					}
				}
				DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, itemId, -1, 0, true);
				break;
			}
			case 8:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				// Merges the dragged item into the item under the pointer (pointerEnter), then
				// removes the source item.
				int sourceItemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				int targetItemId = int.Parse(eventData.pointerEnter.gameObject.name.Split(',')[1]);
				int sourceHp = int.Parse(DateFile.instance.GetItemDate(sourceItemId, 901, true));
				int targetHp = int.Parse(DateFile.instance.GetItemDate(targetItemId, 901, true));
				int targetMaxHp = int.Parse(DateFile.instance.GetItemDate(targetItemId, 902, true));
				// Source hp first tops the target up to its maximum, and whatever is left goes
				// through two more ChangeItemHp calls. For example, with the target at 7 of 10 and
				// a source of 5, refill is 3 and remaining is 2.
				int remaining = sourceHp;
				if (targetMaxHp > targetHp)
				{
					int refill = Mathf.Min(targetMaxHp - targetHp, sourceHp);
					DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, targetItemId, refill, 0, true);
					remaining -= refill;
				}
				if (remaining > 0)
				{
					DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, targetItemId, 0, remaining, true);
					DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, targetItemId, remaining, 0, true);
				}
				// Poison values come only from itemsChangeDate; an item with no entry there adds
				// nothing.
				bool sourceChanged = DateFile.instance.itemsChangeDate.ContainsKey(sourceItemId);
				bool targetChanged = DateFile.instance.itemsChangeDate.ContainsKey(targetItemId);
				// Read after the ChangeItemHp calls above, so any change they made to field 902 is
				// included; clamped to at least 1 so the divisions below never divide by zero.
				int maxHp = Mathf.Max(int.Parse(DateFile.instance.GetItemDate(targetItemId, 902, true)), 1);
				// Each poison becomes the hp-weighted sum of source and target values over maxHp,
				// clamped at zero. Each term is truncated on its own: source 20 at hp 5 and target
				// 10 at hp 7 with maxHp 12 gives 100/12 + 70/12 = 8 + 5 = 13.
				for (int m = 0; m < 6; m++)
				{
					int poison = 0;
					if (sourceChanged && DateFile.instance.itemsChangeDate[sourceItemId].ContainsKey(71 + m))
					{
						poison += DateFile.instance.itemsChangeDate[sourceItemId][71 + m] * sourceHp / maxHp;
					}
					if (targetChanged && DateFile.instance.itemsChangeDate[targetItemId].ContainsKey(71 + m))
					{
						poison += DateFile.instance.itemsChangeDate[targetItemId][71 + m] * targetHp / maxHp;
					}
					DateFile.instance.ChangItemDate(targetItemId, 71 + m, Mathf.Max(poison, 0), true);
				}
				// Fields 50501 to 50516 and 50601 to 50614 are blended with the same weights and
				// written straight into itemsDate.
				for (int n = 0; n < 16; n++)
				{
					DateFile.instance.itemsDate[targetItemId][50501 + n] = (int.Parse(DateFile.instance.GetItemDate(sourceItemId, 50501 + n, true)) * sourceHp / maxHp + int.Parse(DateFile.instance.GetItemDate(targetItemId, 50501 + n, true)) * targetHp / maxHp).ToString();
				}
				for (int i = 0; i < 14; i++)
				{
					DateFile.instance.itemsDate[targetItemId][50601 + i] = (int.Parse(DateFile.instance.GetItemDate(sourceItemId, 50601 + i, true)) * sourceHp / maxHp + int.Parse(DateFile.instance.GetItemDate(targetItemId, 50601 + i, true)) * targetHp / maxHp).ToString();
				}
				DateFile.instance.LoseItem(ActorMenu.instance.acotrId, sourceItemId, 1, true, true);
				break;
			}
			case 9:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				// The body part index comes from the name of containerImage's parent.
				int bodyPart = int.Parse(containerImage.transform.parent.gameObject.name.Split(',')[1]);
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// The item's field 11 is taken as an absolute value. It is cut to a fifth by
				// integer division when the part's injury is more than three times it: heal 10
				// against injury 35 becomes 2, but against injury 30 it stays 10. RemoveInjury
				// receives the negated amount.
				int heal = Mathf.Abs(int.Parse(DateFile.instance.GetItemDate(itemId, 11, true)));
				if (heal > 0)
				{
					if (DateFile.instance.actorInjuryDate[ActorMenu.instance.acotrId][bodyPart] > heal * 3)
					{
						heal /= 5;
					}
					DateFile.instance.RemoveInjury(ActorMenu.instance.acotrId, bodyPart, -heal);
				}
				int innerHeal = Mathf.Abs(int.Parse(DateFile.instance.GetItemDate(itemId, 12, true)));
				if (innerHeal > 0)
				{
					// Reads the injury again, so the value left by the first RemoveInjury decides
					// this reduction.
					if (DateFile.instance.actorInjuryDate[ActorMenu.instance.acotrId][bodyPart] > innerHeal * 3)
					{
						innerHeal /= 5;
					}
					DateFile.instance.RemoveInjury(ActorMenu.instance.acotrId, bodyPart, -innerHeal);
				}
				for (int i = 0; i < 6; i++)
				{
					int poison = int.Parse(DateFile.instance.GetItemDate(itemId, 71 + i, true));
					if (poison != 0)
					{
						ActorMenu.instance.ChangePoison(ActorMenu.instance.acotrId, i, poison * 10);
					}
				}
				DateFile.instance.ChangeItemHp(ActorMenu.instance.acotrId, itemId, -1, 0, true);
				break;
			}
			case 10:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// When field 50 is non-zero and field 52 is non-zero, that id is offset by field
				// 996 divided by five and one unit is given. For example, 52 = 1000 and 996 = 12
				// gives 1002.
				if (int.Parse(DateFile.instance.GetItemDate(itemId, 50, true)) != 0)
				{
					int resultItem = int.Parse(DateFile.instance.GetItemDate(itemId, 52, true));
					if (resultItem != 0)
					{
						resultItem += int.Parse(DateFile.instance.GetItemDate(itemId, 996, true)) / 5;
						DateFile.instance.GetItem(ActorMenu.instance.acotrId, resultItem, 1);
					}
				}
				// The field 55 amount goes to resource index field 44 minus one, scaled by a
				// random 80 to 120 percent (int Random.Range excludes 121); 50 gives 40 to 60.
				int resource = int.Parse(DateFile.instance.GetItemDate(itemId, 55, true));
				if (resource > 0)
				{
					UIDate.instance.ChangeResource(ActorMenu.instance.acotrId, int.Parse(DateFile.instance.GetItemDate(itemId, 44, true)) - 1, resource * UnityEngine.Random.Range(80, 121) / 100, false);
				}
				DateFile.instance.LoseItem(ActorMenu.instance.acotrId, itemId, 1, true, true);
				break;
			}
			case 11:
			{
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Uses the whole stack: the resource scales with the item count, so 5 each times 3
				// items at 100 percent gives 15, and every unit is removed.
				int itemNumber = DateFile.instance.GetItemNumber(ActorMenu.instance.acotrId, itemId);
				int resource = int.Parse(DateFile.instance.GetItemDate(itemId, 55, true));
				if (resource > 0)
				{
					UIDate.instance.ChangeResource(ActorMenu.instance.acotrId, int.Parse(DateFile.instance.GetItemDate(itemId, 44, true)) - 1, resource * itemNumber * UnityEngine.Random.Range(80, 121) / 100, false);
				}
				DateFile.instance.LoseItem(ActorMenu.instance.acotrId, itemId, itemNumber, true, true);
				break;
			}
			case 101:
				// Cases 101 to 106 fill or clear MakeSystem crafting slots. Case 105 clears the
				// thirdItemId index taken from the dragged name, and 106 fills the index taken
				// from this object's name.
				MakeSystem.instance.mianItemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				break;
			case 102:
				MakeSystem.instance.secondItemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				break;
			case 103:
				MakeSystem.instance.mianItemId = 0;
				break;
			case 104:
				MakeSystem.instance.secondItemId = 0;
				break;
			case 105:
				MakeSystem.instance.thirdItemId[int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1])] = 0;
				break;
			case 106:
				MakeSystem.instance.thirdItemId[int.Parse(base.name.Split(',')[1])] = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				break;
			case 201:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Unless toggle 0 is on, switches the warehouse filter to the toggle indexed by
				// the item's field 4, then moves the whole stack from the main actor to holder
				// -999; case 202 does the reverse.
				if (!Warehouse.instance.warehouseItemToggle[0].isOn)
				{
					Warehouse.instance.warehouseItemToggle[int.Parse(DateFile.instance.GetItemDate(itemId, 4, true))].isOn = true;
				}
				DateFile.instance.ChangeTwoActorItem(mainActorId, -999, itemId, DateFile.instance.GetItemNumber(mainActorId, itemId));
				break;
			}
			case 202:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				if (!Warehouse.instance.actorItemToggle[0].isOn)
				{
					Warehouse.instance.actorItemToggle[int.Parse(DateFile.instance.GetItemDate(itemId, 4, true))].isOn = true;
				}
				DateFile.instance.ChangeTwoActorItem(-999, mainActorId, itemId, DateFile.instance.GetItemNumber(-999, itemId));
				break;
			}
			case 301:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				if (!ShopSystem.instance.actorItemToggle[0].isOn)
				{
					ShopSystem.instance.actorItemToggle[int.Parse(DateFile.instance.GetItemDate(itemId, 4, true))].isOn = true;
				}
				// The fourth part of the dragged name is the count passed to ShopSystem. Cases 301
				// to 304 differ only in the mode argument 0 to 3 and in whether they set a filter
				// toggle.
				ShopSystem.instance.ChangeItem(itemId, 0, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 302:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				ShopSystem.instance.ChangeItem(itemId, 1, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 303:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				if (!ShopSystem.instance.shopItemToggle[0].isOn)
				{
					ShopSystem.instance.shopItemToggle[int.Parse(DateFile.instance.GetItemDate(itemId, 4, true))].isOn = true;
				}
				ShopSystem.instance.ChangeItem(itemId, 2, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 304:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				ShopSystem.instance.ChangeItem(itemId, 3, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 305:
				// Unequips from the main actor; the dragged name holds the slot index.
				DateFile.instance.SetActorEquip(mainActorId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]), 0);
				break;
			case 306:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Book shop cases 306 to 309 match 301 to 304 but set no toggles.
				BookShopSystem.instance.ChangeItem(itemId, 0, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 307:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				BookShopSystem.instance.ChangeItem(itemId, 1, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 308:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				BookShopSystem.instance.ChangeItem(itemId, 2, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 309:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				BookShopSystem.instance.ChangeItem(itemId, 3, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[3]));
				break;
			}
			case 401:
			{
				int itemId = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				// Uses a different sound and opens the fix window for the item's field 41.
				soundId = 6;
				MakeSystem.instance.ShowFixWindow(int.Parse(DateFile.instance.GetItemDate(itemId, 41, true)));
				break;
			}
			}
			// Common finish for every case that ends with break: play the sound, call
			// WindowSwitch(false), and record the drop type in DropUpdate.updateId.
			DateFile.instance.PlayeSE(soundId);
			WindowManage.instance.WindowSwitch(false);
			DropUpdate.instance.updateId = dropObjectTyp;
		}
	}
	/// <summary>
	/// Highlights the target while a matching drag is over it. Types 0 and 1 show a stat preview
	/// first. Types that return in an enemy view, or for an actor already in the team, leave the
	/// colour unchanged.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData)
	{
		if (containerImage == null || BattleSystem.instance.battleWindow.activeSelf)
		{
			return;
		}
		List<Image> dropDes = GetDropDes(eventData);
		if (dropDes != null && dropDes.Contains(dropDesImage))
		{
			switch (dropObjectTyp)
			{
			case 0:
			{
				// Moving an item between equip slots shows no stat preview, but is still highlighted.
				if (eventData.pointerDrag.gameObject.name.Split(',').Length > 2)
				{
					break;
				}
				// The preview compares the item in this slot with the dragged item id.
				int attIdA = int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, int.Parse(base.name.Split(',')[1]), false));
				int attIdB = int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]);
				ActorMenu.instance.ShowAttChange(attIdA, attIdB);
				break;
			}
			case 1:
				// The unequip preview compares the equipped item with 0.
				ActorMenu.instance.ShowAttChange(int.Parse(DateFile.instance.GetActorDate(ActorMenu.instance.acotrId, int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1]), false)), 0);
				break;
			case 2:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 3:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 4:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 5:
				if (DateFile.instance.acotrTeamDate.Contains(int.Parse(eventData.pointerDrag.gameObject.name.Split(',')[1])))
				{
					return;
				}
				break;
			case 7:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 8:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 9:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 10:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 11:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			case 401:
				if (ActorMenu.instance.isEnemy)
				{
					return;
				}
				break;
			}
			containerImage.color = highlightColor;
		}
	}
	/// <summary>
	/// Restores the colour and, for types 0 and 1, ends the preview that OnPointerEnter began. It
	/// runs for any listed drag, including one that was never highlighted.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		if (containerImage == null || BattleSystem.instance.battleWindow.activeSelf)
		{
			return;
		}
		List<Image> dropDes = GetDropDes(eventData);
		if (dropDes != null && dropDes.Contains(dropDesImage))
		{
			containerImage.color = normalColor;
			switch (dropObjectTyp)
			{
			case 0:
				ActorMenu.instance.ShowAttChangeEnd();
				break;
			case 1:
				ActorMenu.instance.ShowAttChangeEnd();
				break;
			}
		}
	}
	/// <summary>
	/// Returns the dragged DragObject's dragDes, or null when nothing is being dragged or the
	/// dragged object has no DragObject; callers treat null as no match.
	/// </summary>
	private List<Image> GetDropDes(PointerEventData eventData)
	{
		GameObject dragObject = eventData.pointerDrag;
		if (dragObject == null)
		{
			return null;
		}
		DragObject drag = dragObject.GetComponent<DragObject>();
		if (drag == null)
		{
			return null;
		}
		return drag.dragDes;
	}
}
