/*
 * Drives DropObject through the host's text commands, with the second field of each command being
 * the drop type that the fact names follow. xUnit builds the class anew for every fact, so the
 * constructor rebuilds the scene with Host.BuildScene and each fact begins from the shipped data.
 * Host.Run performs the drop in one call and returns a text report, which reads "nothing changed"
 * when the drop is ignored. Host.Place sets up the target and returns it with its
 * PointerEventData, so a fact can alter the target or call OnPointerEnter, OnDrop and
 * OnPointerExit itself. The scene lives in static instances, so parallel test runs are turned off
 * for the assembly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each drop type as the host sends it, on the shipped data. Actor 10001 is the main actor.</summary>
public class DropObjectTest
{
	private readonly DateFile date;
	public DropObjectTest()
	{
		Host.BuildScene();
		date = DateFile.instance;
	}
	/// <summary>
	/// Actor fields are stored as strings, so numeric checks parse them, and int.Parse throws if a
	/// field is not a whole number.
	/// </summary>
	private int Actor(int actorId, int key)
	{
		return int.Parse(date.actorsDate[actorId][key]);
	}
	[Fact]
	public void Type0EquipsFromTheListAndAdvancesTheTutorial()
	{
		// At tutorial step 101 an equip drop advances the step to 102 and opens teaching window 5.
		date.teachingOpening = 101;
		Host.Run("10001 0 Equip,303 List,10001 Item,2");
		Assert.Equal(2, Actor(10001, 303));
		Assert.Equal(0, date.GetItemNumber(10001, 2));
		Assert.Equal(102, date.teachingOpening);
		Assert.True(Teaching.instance.teachingWindows[5].activeSelf);
		Assert.True(date.needUpdateFace);
	}
	[Fact]
	public void Type0SwapsTwoEquipSlotsWithoutLosingAnItem()
	{
		// Before the drop, slot 301 holds item 1 and slot 302 holds item 4, so after the swap each
		// slot holds the other's item.
		Host.Run("10001 0 Equip,301 List,10001 Equip,302,1");
		Assert.Equal(4, Actor(10001, 301));
		Assert.Equal(1, Actor(10001, 302));
	}
	[Fact]
	public void Type1UnequipsAndShowsTheItemsCategory()
	{
		// The unequipped item 1 returns to the bag, and the category toggle for item 1 is switched
		// on.
		Host.Run("10001 1 Unequip,0 List,10001 Equip,301");
		Assert.Equal(0, Actor(10001, 301));
		Assert.Equal(1, date.GetItemNumber(10001, 1));
		Assert.True(ActorMenu.instance.equipToggles[1].isOn);
	}
	[Fact]
	public void Type1IsRefusedDuringTheTutorial()
	{
		// At step 102 the tutorial is still running, so the unequip is refused and slot 301 keeps
		// item 1.
		date.teachingOpening = 102;
		Host.Run("10001 1 Unequip,0 List,10001 Equip,301");
		Assert.Equal(1, Actor(10001, 301));
	}
	[Fact]
	public void Type2TheMainActorGivesForFree()
	{
		// The main actor goes from 2 to 1 of item 24, and the gift is recorded for 10002. Field 21
		// of 10002 stays at 1000, unlike the drop where another actor gives and pays.
		Host.Run("10001 2 Give,0 List,10002 Item,24");
		Assert.Equal(1, date.GetItemNumber(10001, 24));
		Assert.Equal(2, date.GetItemNumber(10002, 24));
		Assert.Equal(1, date.giveItemsDate[10002][24]);
		Assert.Equal(1000, Actor(10002, 21));
	}
	[Theory]
	// Item 7 is type 3, which 10003 likes; 5 is type 1, neither liked nor disliked; 6 is type 2, which
	// 10003 dislikes and giver 10002 likes, so 10002's cost doubles once more.
	[InlineData(7, 60, 560, 50, 1)]
	[InlineData(5, 12, 506, 5, 0)]
	[InlineData(6, 24, 400, 50, 2)]
	public void Type2AnotherGiverPaysInFavourAndTheReceiverReacts(int itemId, int cost, int receiverFavor, int receiverMood, int face)
	{
		// Gives 10002 one item 7 to hand over and sets entry 102 of item 7 to 30. The cost of 60
		// in the first row is twice that value.
		date.GetItem(10002, 7, 1);
		date.itemsDate[7][102] = "30";
		// Place is used instead of Run so the fact keeps the DropObject and can read the
		// receiver's list entry afterwards.
		DropObject dropObject = Host.Place("10002 2 Give,0 List,10003 Item," + itemId, out PointerEventData eventData);
		dropObject.OnDrop(eventData);
		Assert.Equal(1000 - cost, Actor(10002, 21));
		Assert.Equal(cost, Actor(10002, 210));
		Assert.Equal(receiverFavor, Actor(10003, 21));
		Assert.Equal(receiverMood, Actor(10003, 17));
		Assert.Equal(1, date.GetItemNumber(10003, itemId));
		// Face indices follow SetListActor: 1 (liked) for item 7, 0 (neutral) for item 5 and 2
		// (disliked) for item 6.
		Assert.True(dropObject.containerImage.transform.parent.GetComponent<SetListActor>().moodFace[face].activeSelf);
	}
	[Fact]
	public void Type2IsRefusedWithATipWhenTheTeamIsLocked()
	{
		// With the team locked, a gift is refused in both directions. The tip ends with entry 1 of
		// message 304 when the main actor gives, and with entry 0 when 10003 gives to the main
		// actor.
		ActorMenu.instance.cantChanageTeam = true;
		Host.Run("10001 2 Give,0 List,10003 Item,24");
		Assert.Equal(2, date.GetItemNumber(10001, 24));
		Assert.Equal("<color=#F28234>Zhao Yu</color>" + date.massageDate[304][1], TipsWindow.instance.tipsText.text);
		Host.Run("10003 2 Give,0 List,10001 Item,11");
		Assert.Equal(1, date.GetItemNumber(10003, 11));
		Assert.EndsWith(date.massageDate[304][0], TipsWindow.instance.tipsText.text);
	}
	[Fact]
	public void Type3UsesABonusItemWhole()
	{
		// Item 10 adds its bonus of 5 to field 706, and its stack drops from 2 to 1.
		Host.Run("10001 3 Use,0 List,10001 Item,10");
		Assert.Equal(5, Actor(10001, 706));
		Assert.Equal(1, date.GetItemNumber(10001, 10));
		Assert.Equal("Used <color=#63CED0>Ginseng Pill</color>: +5", TipsWindow.instance.tipsText.text);
	}
	[Fact]
	public void Type3HealsPoisonsAndWearsTheItem()
	{
		// Item 11 is worn to durability 2 (field 901) rather than taken from the stack.
		Host.Run("10001 3 Use,0 List,10001 Item,11");
		Assert.Equal(0, ActorMenu.instance.Hp(10001, false));
		Assert.Equal(40, ActorMenu.instance.Poison(10001, 0, false));
		Assert.Equal("2", date.itemsDate[11][901]);
	}
	[Fact]
	public void Type4CuresAtFiveTimesAndPoisonsOnceForFieldFourItems()
	{
		// Poison type 0 starts at 30. The cure removes 20 and the single poison adds 2, leaving
		// 12, while the stack of item 12 falls by one.
		Host.Run("10001 4 Medicine,0 List,10001 Item,12");
		Assert.Equal(30 - 20 + 2, ActorMenu.instance.Poison(10001, 0, false));
		Assert.Equal(1, date.GetItemNumber(10001, 12));
	}
	[Fact]
	public void Type5PutsAnActorInATeamSlotOnce()
	{
		// 10002 already sits in the team (slot 1), so dropping it on slot 2 is refused and no
		// highlight appears on enter. 10003 is accepted into slot 2.
		DropObject refused = Host.Place("10001 5 Team,2 List,0 Actor,10002", out PointerEventData eventData);
		refused.containerImage.color = new Color(0f, 0f, 0f, 1f);
		refused.OnPointerEnter(eventData);
		Assert.NotEqual(Color.white, refused.containerImage.color);
		refused.OnDrop(eventData);
		Assert.Equal(-1, date.acotrTeamDate[2]);
		Host.Run("10001 5 Team,2 List,0 Actor,10003");
		Assert.Equal(10003, date.acotrTeamDate[2]);
	}
	[Fact]
	public void Type6ClearsTheDraggedTeamSlot()
	{
		// Slot 1 holds 10002 before the drop, and -1 marks the slot as empty.
		Host.Run("10001 6 TeamOut,0 List,0 Team,1");
		Assert.Equal(-1, date.acotrTeamDate[1]);
	}
	[Fact]
	public void Type7ChangesQiAndWearsTheItem()
	{
		// Field 16 rises from 20 by 50, poison type 1 reaches 10, and the durability of item 13
		// drops to 1.
		Host.Run("10001 7 Qi,0 List,10001 Item,13");
		Assert.Equal(20 + 50, Actor(10001, 16));
		Assert.Equal(10, ActorMenu.instance.Poison(10001, 1, false));
		Assert.Equal("1", date.itemsDate[13][901]);
	}
	[Fact]
	public void Type8MergesDurabilityBonusesAndPoisonByWeight()
	{
		// Source 30 refills target 50/80 to 80; the comment's poison example gives 15 + 12.
		date.ChangItemDate(14, 71, 40, true);
		date.ChangItemDate(15, 71, 20, true);
		// The merge is weighted by durability, 30 and 50 out of 80: 40 x 30 / 80 = 15 and 20 x 50
		// / 80 = 12. Item 14 and its changes are then removed.
		Host.Run("10001 8 Merge,0 List,0 Item,14 Item,15");
		Assert.Equal("80", date.itemsDate[15][901]);
		Assert.Equal("80", date.itemsDate[15][902]);
		Assert.Equal(27, date.itemsChangeDate[15][71]);
		Assert.Equal("6", date.itemsDate[15][50501]);
		Assert.Equal(0, date.GetItemNumber(10001, 14));
		Assert.False(date.itemsChangeDate.ContainsKey(14));
	}
	[Fact]
	public void Type8RaisesTheMaximumByTheOverflowBeforeFilling()
	{
		// A source durability of 40 against the target's room of 30 overflows by 10, so the
		// maximum rises from 80 to 90 and then fills.
		date.itemsDate[14][901] = "40";
		Host.Run("10001 8 Merge,0 List,0 Item,14 Item,15");
		Assert.Equal("90", date.itemsDate[15][901]);
		Assert.Equal("90", date.itemsDate[15][902]);
	}
	[Fact]
	public void Type9HealsAnInjuryCutToAFifthWhenLarge()
	{
		// Injury 40 is more than three times heal 10, so it heals 2; then 38 against 6 heals 1.
		Host.Run("10001 9 Injury,0 Injury,0 Item,16");
		Assert.Equal(37, date.actorInjuryDate[10001][0]);
		// Injury 5 heals in full and stays at 0.
		Host.Run("10001 9 Injury,0 Injury,1 Item,16");
		Assert.Equal(0, date.actorInjuryDate[10001][1]);
		Assert.Equal("3", date.itemsDate[16][901]);
	}
	[Fact]
	public void Type10BreaksDownOneItem()
	{
		// Field 402 is resource 1 (401 + typ). Its gain is random, which is why the check uses a
		// range.
		Host.Run("10001 10 Break,0 List,0 Item,17");
		Assert.Equal(1, date.GetItemNumber(10001, 22));
		Assert.InRange(Actor(10001, 402), 140, 160);
		Assert.Equal(0, date.GetItemNumber(10001, 17));
	}
	[Fact]
	public void Type11BreaksDownTheWholeStack()
	{
		// Field 401 is resource 0, and the random yield for the whole stack lands between 132 and
		// 148.
		Host.Run("10001 11 Break,0 List,0 Item,18");
		Assert.InRange(Actor(10001, 401), 132, 148);
		Assert.Equal(0, date.GetItemNumber(10001, 18));
	}
	[Fact]
	public void Types101To106FillAndClearTheMakingSlots()
	{
		// Types 101, 102 and 106 fill the main, second and third slots, and 103 to 105 clear them.
		// For 105 the dragged object is the third slot itself.
		Host.Run("10001 101 Main,0 List,0 Item,14");
		Host.Run("10001 102 Second,0 List,0 Item,15");
		Host.Run("10001 106 Third,2 List,0 Item,20");
		Assert.Equal(new[] { 14, 15, 20 }, new[] { MakeSystem.instance.mianItemId, MakeSystem.instance.secondItemId, MakeSystem.instance.thirdItemId[2] });
		Host.Run("10001 103 Main,0 List,0 Item,14");
		Host.Run("10001 104 Second,0 List,0 Item,15");
		Host.Run("10001 105 Third,0 List,0 Third,2");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { MakeSystem.instance.mianItemId, MakeSystem.instance.secondItemId, MakeSystem.instance.thirdItemId[2] });
	}
	[Fact]
	public void Types201And202MoveAStackToTheWarehouseAndBack()
	{
		// The whole stack of four item 18 goes to holder -999, and toggle 5, the filter for item
		// 18's category, turns on.
		Host.Run("10001 201 Warehouse,0 List,0 Item,18");
		Assert.Equal(4, date.GetItemNumber(-999, 18));
		Assert.True(Warehouse.instance.warehouseItemToggle[5].isOn);
		// Although 10002 is named first, type 202 returns item 7 from the warehouse to the main
		// actor.
		Host.Run("10002 202 Bag,0 List,0 Item,7");
		Assert.Equal(1, date.GetItemNumber(10001, 7));
		Assert.Equal(0, date.GetItemNumber(-999, 7));
		Assert.True(Warehouse.instance.actorItemToggle[3].isOn);
	}
	[Fact]
	public void Types301To304MoveItemsBetweenTheShopLists()
	{
		// The last number of the item field is the count moved: two of item 24 go into the offer
		// and one comes back, leaving one with each holder.
		Host.Run("10001 302 ActorOffer,0 List,0 Item,24,0,2");
		Host.Run("10001 301 ActorGoods,0 List,0 Item,24,0,1");
		Assert.Equal(1, date.GetItemNumber(10001, 24));
		Assert.Equal(1, date.GetItemNumber(-1001, 24));
		Host.Run("10001 304 ShopOffer,0 List,0 Item,23,0,2");
		Host.Run("10001 303 ShopGoods,0 List,0 Item,23,0,1");
		Assert.Equal(1, date.GetItemNumber(10004, 23));
		Assert.Equal(1, date.GetItemNumber(-1002, 23));
		Assert.True(ShopSystem.instance.actorItemToggle[3].isOn);
		Assert.True(ShopSystem.instance.shopItemToggle[3].isOn);
	}
	[Fact]
	public void Type305UnequipsTheMainActorInTheShop()
	{
		// Although 10002 is named, type 305 empties the main actor's slot 305 and returns item 3
		// to the bag.
		Host.Run("10002 305 Bag,0 List,0 Equip,305");
		Assert.Equal(0, Actor(10001, 305));
		Assert.Equal(1, date.GetItemNumber(10001, 3));
	}
	[Fact]
	public void Types306To309MoveBooksBetweenTheBookShopLists()
	{
		Host.Run("10001 308 ShopGoods,0 List,0 Item,23,0,1");
		Assert.Equal(2, date.GetItemNumber(10004, 23));
		Host.Run("10001 309 ShopOffer,0 List,0 Item,23,0,2");
		Host.Run("10001 307 ActorOffer,0 List,0 Item,24,0,1");
		Host.Run("10001 306 ActorGoods,0 List,0 Item,24,0,1");
		Assert.Equal(2, date.GetItemNumber(-1004, 23));
		Assert.Equal(2, date.GetItemNumber(10001, 24));
		Assert.Equal(0, date.GetItemNumber(-1003, 24));
	}
	[Fact]
	public void Type401OpensTheRepairWindowWithItsOwnSound()
	{
		// Item 19 has repair type 2, and this drop plays sound clip 6 instead of clip 8, which the
		// team drop in the next fact plays.
		Host.Run("10001 401 Fix,0 List,0 Item,19");
		Assert.True(MakeSystem.instance.fixWindow.activeSelf);
		Assert.Equal(2, MakeSystem.instance.fixTyp);
		Assert.Equal(date.seClips[6], date.GetComponent<AudioSource>().clip);
	}
	[Fact]
	public void EveryActionPlaysASoundClosesTheInformationWindowAndSetsTheUpdateId()
	{
		// The window is opened first so the fact can see the drop close it. Update id 6 matches
		// the drop type.
		WindowManage.instance.informationWindow.SetActive(true);
		Host.Run("10001 6 TeamOut,0 List,0 Team,3");
		Assert.Equal(date.seClips[8], date.GetComponent<AudioSource>().clip);
		Assert.False(WindowManage.instance.informationWindow.activeSelf);
		Assert.Equal(6, DropUpdate.instance.updateId);
	}
	[Fact]
	public void PointerEnterHighlightsAndPreviewsAndExitUndoesIt()
	{
		DropObject dropObject = Host.Place("10001 0 Equip,301 List,10001 Item,2", out PointerEventData eventData);
		// The colour is set to black so the white highlight and its restore on exit can be told
		// apart.
		Color normal = dropObject.containerImage.color = new Color(0f, 0f, 0f, 1f);
		// The stub never calls OnEnable, so the fact calls it by hand.
		dropObject.OnEnable();
		dropObject.OnPointerEnter(eventData);
		Assert.Equal(Color.white, dropObject.containerImage.color);
		Assert.True(ActorMenu.instance.attChangeWindow.activeSelf);
		// The preview lists each changed entry as old -> new for putting item 2 into slot 301.
		Assert.Equal("501: 40 -> 45\n601: 48 -> 43\n602: 40 -> 48\n", ActorMenu.instance.attChangeText.text);
		dropObject.OnPointerExit(eventData);
		Assert.Equal(normal, dropObject.containerImage.color);
		Assert.False(ActorMenu.instance.attChangeWindow.activeSelf);
		// Removing the item in slot 302 lowers entry 601 from 48 to 45.
		Host.Place("10001 1 Unequip,0 List,10001 Equip,302", out eventData).OnPointerEnter(eventData);
		Assert.Equal("601: 48 -> 45\n", ActorMenu.instance.attChangeText.text);
	}
	[Fact]
	public void NothingReactsInBattleOnUnlistedTargetsOrForAnEnemy()
	{
		// While the battle window is open, even a team drop is ignored.
		BattleSystem.instance.battleWindow.SetActive(true);
		Assert.Equal("nothing changed\n", Host.Run("10001 6 TeamOut,0 List,0 Team,1"));
		BattleSystem.instance.battleWindow.SetActive(false);
		DropObject dropObject = Host.Place("10001 6 TeamOut,0 List,0 Team,1", out PointerEventData eventData);
		// With no dropDesImage, the target is listed by no dragged object, so neither enter nor
		// drop acts and slot 1 keeps 10002.
		dropObject.dropDesImage = null;
		dropObject.OnPointerEnter(eventData);
		dropObject.OnDrop(eventData);
		Assert.Equal(10002, date.acotrTeamDate[1]);
		// When the menu shows an enemy, a use drop changes nothing.
		ActorMenu.instance.isEnemy = true;
		Assert.Equal("nothing changed\n", Host.Run("10001 3 Use,0 List,10001 Item,10"));
	}
}
