/*
 * Stands in for the engine around the game's drop handling. It builds one scene of all systems
 * once, then reads drop lines from standard input until input ends. For each line, Place builds a
 * fresh target, container, list parent and dragged object. Run then fires enter, drop and exit on
 * the target, takes a reflection snapshot of every system's public fields after each event, and
 * prints only the values that differed. The static systems array is the state both sides share, so
 * BuildScene must run before any Run call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the Unity engine's part for the game's scripts: builds the scene objects and sends the pointer
/// events that the engine's EventSystem would send. Each input line is one drop:
/// ACTOR TYPE TARGET PARENT DRAG [ENTER]
/// </summary>
public static class Host
{
	/// <summary>
	/// Both the Awake loop and Snapshot walk this array in order. DateFile is first, so its Awake,
	/// which loads all data, runs before the others.
	/// </summary>
	private static MonoBehaviour[] systems;
	public static void Main()
	{
		BuildScene();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines and lines whose first character is # are neither echoed nor run. A line
			// like "  #x" does not start with # and is run.
			if (line.Trim() != "" && !line.StartsWith("#"))
			{
				// Echoing the input first pairs each report with the drop that caused it.
				Console.WriteLine("> " + line);
				Console.Write(Run(line));
			}
		}
	}
	/// <summary>One object a system, with the fields a scene fills, each woken as the engine does.</summary>
	public static void BuildScene()
	{
		DateFile dateFile = Add<DateFile>();
		// PlayeSE looks up the AudioSource on DateFile's own object, so it must sit on that same
		// GameObject.
		dateFile.gameObject.AddComponent<AudioSource>();
		// Ten clips, so PlayeSE accepts ids 0 to 9.
		dateFile.seClips = Many(10, i => new AudioClip { name = "Blank SE " + i });
		ActorMenu actorMenu = Add<ActorMenu>();
		actorMenu.equipToggles = Many(11, i => Add<Toggle>());
		// Window returns an inactive object, so Snapshot reports such windows as "hidden" until
		// the game code shows them.
		actorMenu.attChangeWindow = Window("AttChangeWindow");
		actorMenu.attChangeText = Add<Text>();
		actorMenu.actorFace = Add<Text>();
		actorMenu.actorFavor = Add<Text>();
		BattleSystem battleSystem = Add<BattleSystem>();
		battleSystem.battleWindow = Window("BattleWindow");
		Teaching teaching = Add<Teaching>();
		teaching.teachingWindows = Many(6, i => Window("TeachingWindow," + i));
		TipsWindow tipsWindow = Add<TipsWindow>();
		tipsWindow.tipsWindow = Window("TipsWindow");
		tipsWindow.tipsText = Add<Text>();
		WindowManage windowManage = Add<WindowManage>();
		windowManage.informationWindow = Window("InformationWindow");
		StartBattle startBattle = Add<StartBattle>();
		startBattle.battlerFace = Many(4, i => Add<Text>());
		WorldMapSystem worldMap = Add<WorldMapSystem>();
		worldMap.playerFace = Add<Text>();
		worldMap.movePath = Window("MovePath");
		MakeSystem makeSystem = Add<MakeSystem>();
		makeSystem.fixWindow = Window("FixWindow");
		Warehouse warehouse = Add<Warehouse>();
		warehouse.warehouseItemToggle = Many(6, i => Add<Toggle>());
		warehouse.actorItemToggle = Many(6, i => Add<Toggle>());
		ShopSystem shop = Add<ShopSystem>();
		shop.actorItemToggle = Many(6, i => Add<Toggle>());
		shop.shopItemToggle = Many(6, i => Add<Toggle>());
		shop.shopActorId = 10004;
		BookShopSystem bookShop = Add<BookShopSystem>();
		bookShop.shopActorId = 10004;
		systems = new MonoBehaviour[] { dateFile, actorMenu, battleSystem, teaching, tipsWindow, windowManage, startBattle, worldMap, Add<UIDate>(), makeSystem, warehouse, shop, bookShop, Add<DropUpdate>(), Add<StorySystem>(), Add<BattleVaule>() };
		foreach (MonoBehaviour system in systems)
		{
			// No engine runs here, so each system's public Awake is called by reflection. A system
			// without a public Awake makes GetMethod return null, and Invoke then throws.
			system.GetType().GetMethod("Awake").Invoke(system, null);
		}
		// This must follow the Awake loop, because MianActorID returns the id that DateFile.Awake
		// reads from the game table.
		actorMenu.acotrId = dateFile.MianActorID();
	}
	/// <summary>Builds the drop target, its container under PARENT and the dragged object that lists it.</summary>
	public static DropObject Place(string line, out PointerEventData eventData)
	{
		// Runs of spaces are ignored, and at least five fields are needed. For example, "10001 2
		// Slot List Item" sets actor 10001 and type 2, names the target Slot, the parent List and
		// the dragged object Item. With no sixth field, the pointer enters the target itself.
		string[] fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The current actor is set on the shared menu and stays set for later lines.
		ActorMenu.instance.acotrId = int.Parse(fields[0]);
		GameObject parent = new GameObject(fields[3]);
		parent.AddComponent<SetListActor>().moodFace = Many(3, i => Window("MoodFace," + i).AddComponent<Image>().gameObject);
		GameObject container = new GameObject("Container");
		// The container hangs under the parent so that Snapshot can reach the SetListActor through
		// containerImage.transform.parent.
		container.transform.parent = parent.transform;
		DropObject dropObject = new GameObject(fields[2]).AddComponent<DropObject>();
		dropObject.dropObjectTyp = int.Parse(fields[1]);
		dropObject.containerImage = container.AddComponent<Image>();
		// A known grey start lets any colour the drop sets show up as a change.
		dropObject.containerImage.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		dropObject.dropDesImage = dropObject.gameObject.AddComponent<Image>();
		GameObject drag = new GameObject(fields[4]);
		drag.AddComponent<DragObject>().dragDes.Add(dropObject.dropDesImage);
		// A sixth field makes pointerEnter a separate new object with that name instead of the
		// target.
		eventData = new PointerEventData { pointerDrag = drag, pointerEnter = fields.Length > 5 ? new GameObject(fields[5]) : dropObject.gameObject };
		// OnEnable is called by hand, since no engine enables the component.
		dropObject.OnEnable();
		return dropObject;
	}
	/// <summary>
	/// Sends pointer enter, drop and exit for one line and tells what each event changed, as
	/// "event name: old -> new" lines.
	/// </summary>
	public static string Run(string line)
	{
		DropObject dropObject = Place(line, out PointerEventData eventData);
		string changes = "";
		// After each event its snapshot becomes the new baseline, so each reported line belongs to
		// the event that caused it.
		Dictionary<string, string> before = Snapshot(dropObject);
		foreach ((string name, Action send) in new (string, Action)[] { ("enter", () => dropObject.OnPointerEnter(eventData)), ("drop", () => dropObject.OnDrop(eventData)), ("exit", () => dropObject.OnPointerExit(eventData)) })
		{
			send();
			Dictionary<string, string> after = Snapshot(dropObject);
			// The sorted union of both key sets also catches keys that appeared or vanished, such
			// as a list entry that was added or removed, in a stable order.
			foreach (string key in new SortedSet<string>(new List<string>(before.Keys).Concat(after.Keys)))
			{
				// A missing key reads "(none)", while a stored null reads as an empty string
				// through OneLine, so the two still compare as different.
				string old = before.GetValueOrDefault(key, "(none)");
				string value = after.GetValueOrDefault(key, "(none)");
				if (old != value)
				{
					changes += name + " " + key + ": " + OneLine(old) + " -> " + OneLine(value) + "\n";
				}
			}
			before = after;
		}
		return changes == "" ? "nothing changed\n" : changes;
	}
	/// <summary>Puts a value of several lines, such as the stat preview, on one line.</summary>
	private static string OneLine(string value)
	{
		// For example, "501: 10 -> 12\n502: 3 -> 4\n" becomes "501: 10 -> 12; 502: 3 -> 4".
		return (value ?? "").TrimEnd('\n').Replace("\n", "; ");
	}
	/// <summary>
	/// The public state of every system, the colour of the drop's container and the mood faces of the
	/// list the drop is on.
	/// </summary>
	private static Dictionary<string, string> Snapshot(DropObject dropObject)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (MonoBehaviour system in systems)
		{
			// DeclaredOnly public instance fields skip the static instance fields, private fields
			// and members inherited from MonoBehaviour.
			foreach (FieldInfo field in system.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				// Keys look like "DateFile.actorItemsDate[-999][5]".
				Flatten(system.GetType().Name + "." + field.Name, field.GetValue(system), values);
			}
		}
		values["DropObject.containerImage.color"] = dropObject.containerImage.color.ToString();
		Flatten("SetListActor.moodFace", dropObject.containerImage.transform.parent.GetComponent<SetListActor>().moodFace, values);
		return values;
	}
	private static void Flatten(string name, object value, Dictionary<string, string> values)
	{
		// GameObject, Toggle and Text are checked before the collection cases. IDictionary comes
		// before IEnumerable so that entries are keyed by their dictionary key rather than by
		// position. An empty collection adds no key at all.
		if (value is GameObject gameObject)
		{
			values[name] = gameObject.activeSelf ? "shown" : "hidden";
		}
		else if (value is Toggle toggle)
		{
			values[name] = toggle.isOn.ToString();
		}
		else if (value is Text text)
		{
			values[name] = text.text;
		}
		else if (value is IDictionary dictionary)
		{
			foreach (DictionaryEntry entry in dictionary)
			{
				Flatten(name + "[" + entry.Key + "]", entry.Value, values);
			}
		}
		else if (value is IEnumerable list && !(value is string))
		{
			int i = 0;
			foreach (object item in list)
			{
				// Arrays and lists get positional keys, such as "[0]" and "[1]".
				Flatten(name + "[" + i++ + "]", item, values);
			}
		}
		else
		{
			values[name] = value?.ToString();
		}
	}
	private static T Add<T>() where T : Component, new()
	{
		// Each component gets its own new GameObject, named after its type.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
	private static GameObject Window(string name)
	{
		GameObject window = new GameObject(name);
		window.SetActive(false);
		return window;
	}
	private static T[] Many<T>(int count, Func<int, T> make)
	{
		// make receives the indexes 0 to count-1, which gives names such as "TeachingWindow,0".
		return Enumerable.Range(0, count).Select(make).ToArray();
	}
}
