/*
 * Loads the game's comma-separated tables from Data under Application.dataPath when Awake runs. It
 * keeps them as dictionaries keyed by id and then by field number, and other systems reach them
 * through the static instance. Table cells stay strings, and numeric reads parse them each time.
 * Actor reads with bonus add each equipped item's field 50000 + key, and those item reads include
 * the additive changes in itemsChangeDate. Item counts move between holders through GetItem,
 * LoseItem, ChangeTwoActorItem and SetActorEquip. Awake must run before any other member, since
 * every member reads the loaded tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class DateFile : MonoBehaviour
{
    /// <summary>
    /// Set first in Awake. The other systems reach the data only through it.
    /// </summary>
    public static DateFile instance;

    /// <summary>
    /// Actor id, then field number, then string. Fields 301 to 312 are the equip slots and hold
    /// item ids, where 0 means empty.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> actorsDate;
    /// <summary>
    /// GetItemDate reads a missing field as "0". Fields 901 and 902 hold durability and its
    /// maximum.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> itemsDate;
    public Dictionary<int, Dictionary<int, string>> massageDate;
    public Dictionary<int, Dictionary<int, string>> colorDate;
    public Dictionary<int, Dictionary<int, string>> gongFaDate;
    public Dictionary<int, Dictionary<int, string>> gongFaFPowerDate;
    public Dictionary<int, Dictionary<int, string>> skillDate;
    public Dictionary<int, Dictionary<int, string>> baseSkillDate;
    public Dictionary<int, Dictionary<int, string>> qiValueStateDate;
    public Dictionary<int, Dictionary<int, string>> actorFeaturesDate;

    /// <summary>各角色（仓库为 -999）持有的物品与数量</summary>
    public Dictionary<int, Dictionary<int, int>> actorItemsDate;
    /// <summary>
    /// RemoveInjury indexes entries directly, so an injury entry must already exist before it can
    /// be changed.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> actorInjuryDate;
    /// <summary>
    /// Not loaded from a file. It starts empty and grows through AddGiveItems.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> giveItemsDate = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Item id, then field, then an additive change. GetItemDate adds it when applyChange is true.
    /// It is keyed by item only, so every holder of that item id shares it.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> itemsChangeDate = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// Entry 0 of each array is the technique's level, which GetActorQiTyp sums per type.
    /// </summary>
    public Dictionary<int, Dictionary<int, int[]>> actorGongFas;
    public Dictionary<int, Dictionary<int, int[]>> actorEquipGongFas;
    public Dictionary<int, Dictionary<int, int[]>> actorLifeDate;
    /// <summary>
    /// This and the two page tables below hold only the main actor's row.
    /// </summary>
    public Dictionary<int, int[]> actorSkills;
    public Dictionary<int, int[]> gongFaBookPages;
    public Dictionary<int, int[]> skillBookPages;
    public List<int[]>[] actorEquipGongFa_baseGongFa = { new List<int[]>(), new List<int[]>(), new List<int[]>(), new List<int[]>(), new List<int[]>() };
    public List<int> acotrTeamDate;
    /// <summary>
    /// ActorIsInBattle reads these two lists only while battleStart is true.
    /// </summary>
    public List<int> actorBattlerIdDate = new List<int>();
    public List<int> enemyBattlerIdDate = new List<int>();
    /// <summary>主角各类评分（201 技艺，301 功法）</summary>
    public Dictionary<int, int> actorScore = new Dictionary<int, int>();
    public readonly int[] DEFAULT_GONG_FA_LEVEL_DATE = { 100, 10, 0 };
    public readonly int[] DEFAULT_GONG_FA_LEVEL_DATE2 = { 0, 0, 0 };
    /// <summary>与性别相关的特性ID（见 ActorFeatures.txt）</summary>
    public int sexFeatureTyp = 3;
    public int teachingOpening;
    public bool battleStart;
    public bool needUpdateFace;
    /// <summary>
    /// PlayeSE indexes this array directly with its id.
    /// </summary>
    public AudioClip[] seClips;
    public bool calcCache;
    public bool calcAICache;
    private int mianActorId;
    private readonly Dictionary<(int, int), int> gongFaFTypCache = new Dictionary<(int, int), int>();
    private readonly Dictionary<(int, int), int> gongFaBaseScoreCache = new Dictionary<(int, int), int>();
    private readonly Dictionary<(int, int), int> gongFaUsePowerCache = new Dictionary<(int, int), int>();
    /// <summary>
    /// Filled only while calcAICache is true. StopCalcCache does not clear it;
    /// AICache_RemoveQiTypAICache drops one actor's entry.
    /// </summary>
    private readonly Dictionary<int, int> qiTypAICache = new Dictionary<int, int>();

    /// <summary>功法数据中的一组数值：i0 为ID，f1 为系数</summary>
    public struct GongFaArr
    {
        public int i0;
        public float f1;
    }

    /// <summary>读取全部数据</summary>
    public void Awake()
    {
        instance = this;
        this.actorsDate = LoadDate("Actors");
        this.itemsDate = LoadDate("Items");
        this.massageDate = LoadDate("Massage");
        this.colorDate = LoadDate("Colors");
        this.gongFaDate = LoadDate("GongFa");
        this.gongFaFPowerDate = LoadDate("GongFaFPower");
        this.skillDate = LoadDate("Skill");
        this.baseSkillDate = LoadDate("BaseSkill");
        this.qiValueStateDate = LoadDate("QiValueState");
        this.actorFeaturesDate = LoadDate("ActorFeatures");
        // Row 0 of the game table holds the main actor's id (entry 0) and the team slots (entry 1).
        var gameDate = LoadDate("GameDate")[0];
        this.mianActorId = int.Parse(gameDate[0]);
        this.acotrTeamDate = new List<int>(ParseArr(gameDate[1]));
        this.actorItemsDate = LoadDate("ActorItems", int.Parse);
        this.actorInjuryDate = LoadDate("ActorInjury", int.Parse);
        this.actorGongFas = LoadDate("ActorGongFa", ParseArr);
        this.actorEquipGongFas = LoadDate("ActorEquipGongFa", ParseArr);
        this.actorLifeDate = LoadDate("ActorLife", ParseArr);
        // Crafts and studied pages belong to the main actor only.
        this.actorSkills = LoadDate("ActorSkill", ParseArr)[this.mianActorId];
        this.gongFaBookPages = LoadDate("GongFaBookPages", ParseArr)[this.mianActorId];
        this.skillBookPages = LoadDate("SkillBookPages", ParseArr)[this.mianActorId];
    }

    /// <summary>读取数据表：首行为字段编号，其后每行一个ID，空格不收录</summary>
    /// <param name="name">Data 目录下的文件名</param>
    private static Dictionary<int, Dictionary<int, string>> LoadDate(string name)
    {
        var date = new Dictionary<int, Dictionary<int, string>>();
        string[] lines = File.ReadAllLines(Path.Combine(Application.dataPath, "Data", name + ".txt"));
        // Column 0 is the id column, so its header cell is never used as a field number.
        string[] keys = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Split(',');
            var row = new Dictionary<int, string>();
            for (int j = 1; j < values.Length; j++)
            {
                // Empty cells are left out. For example, with header "id,0,11", the row
                // "10001,Name," yields {0: "Name"} and has no field 11.
                if (values[j] != "")
                {
                    // A repeated field number in the header throws here, and a repeated row id
                    // throws in date.Add.
                    row.Add(int.Parse(keys[j]), values[j]);
                }
            }
            date.Add(int.Parse(values[0]), row);
        }
        return date;
    }

    private static Dictionary<int, Dictionary<int, T>> LoadDate<T>(string name, Func<string, T> parse)
    {
        var date = new Dictionary<int, Dictionary<int, T>>();
        foreach (var row in LoadDate(name))
        {
            date.Add(row.Key, new Dictionary<int, T>());
            foreach (var value in row.Value)
            {
                // Every cell goes through parse, so one malformed cell fails the whole load.
                date[row.Key].Add(value.Key, parse(value.Value));
            }
        }
        return date;
    }

    /// <summary>"a&amp;b&amp;c" 转为整数数组</summary>
    private static int[] ParseArr(string text)
    {
        // For example, "3&0&5" becomes {3, 0, 5}.
        return Array.ConvertAll(text.Split('&'), int.Parse);
    }

    /// <summary>主角ID</summary>
    public int MianActorID()
    {
        return this.mianActorId;
    }

    /// <summary>获取角色数据</summary>
    /// <param name="applyBonus">为真时返回数值，并计入已装备物品的加成（物品字段 50000 + key）</param>
    public string GetActorDate(int actorId, int key, bool applyBonus)
    {
        if (!applyBonus)
        {
            // The raw string, which also covers non-numeric fields such as the name in field 0.
            return this.actorsDate[actorId][key];
        }
        int value = int.Parse(this.actorsDate[actorId][key]);
        for (int i = 0; i < 12; i++)
        {
            // The bonus path needs the field and all twelve slot fields 301 to 312 to be numeric.
            int itemId = int.Parse(this.actorsDate[actorId][301 + i]);
            if (itemId > 0)
            {
                // For example, field 81 = "20" and slot 301 holds item 7, whose field 50081 is "5"
                // with a change of 2. The result is "27".
                value += int.Parse(this.GetItemDate(itemId, 50000 + key, true));
            }
        }
        return value.ToString();
    }

    /// <summary>获取物品数据，缺少的字段为 0</summary>
    /// <param name="applyChange">为真时返回数值，并计入物品改变的数值（itemsChangeDate）</param>
    public string GetItemDate(int itemId, int key, bool applyChange)
    {
        string text = this.itemsDate[itemId].TryGetValue(key, out string value) ? value : "0";
        if (!applyChange)
        {
            return text;
        }
        // The change needs both the item and the key in itemsChangeDate. Otherwise 0 is added.
        int change = this.itemsChangeDate.ContainsKey(itemId) && this.itemsChangeDate[itemId].ContainsKey(key) ? this.itemsChangeDate[itemId][key] : 0;
        return (int.Parse(text) + change).ToString();
    }

    /// <summary>装备物品：物品从角色的物品中放入装备栏，原先的装备回到物品中，itemId 为 0 时清空装备栏</summary>
    public void SetActorEquip(int actorId, int slot, int itemId)
    {
        int oldItemId = this.GetActorValue(actorId, slot, false);
        if (oldItemId > 0)
        {
            // The old item returns to the holdings before the new one is taken out.
            this.GetItem(actorId, oldItemId, 1);
        }
        if (itemId > 0)
        {
            // removeEmpty drops the holdings entry when the last unit is equipped. removeChange is
            // false, so the item's changes go with it into the slot.
            this.LoseItem(actorId, itemId, 1, true, false);
        }
        this.actorsDate[actorId][slot] = itemId.ToString();
    }

    /// <summary>获得物品</summary>
    public void GetItem(int actorId, int itemId, int number)
    {
        if (!this.actorItemsDate.ContainsKey(actorId))
        {
            this.actorItemsDate.Add(actorId, new Dictionary<int, int>());
        }
        // number may be negative, since LoseItem passes removals through here, and no lower bound
        // is applied.
        this.actorItemsDate[actorId][itemId] = this.GetItemNumber(actorId, itemId) + number;
    }

    /// <summary>获取持有物品的数量</summary>
    public int GetItemNumber(int actorId, int itemId)
    {
        return this.actorItemsDate.ContainsKey(actorId) && this.actorItemsDate[actorId].ContainsKey(itemId) ? this.actorItemsDate[actorId][itemId] : 0;
    }

    /// <summary>失去物品，最多失去所持有的数量</summary>
    /// <param name="removeEmpty">数量为 0 时移除该物品</param>
    /// <param name="removeChange">数量为 0 时移除物品改变的数值</param>
    public void LoseItem(int actorId, int itemId, int number, bool removeEmpty, bool removeChange)
    {
        // The loss is capped at the held amount. Holding 3 and losing 5 passes -3, which leaves 0.
        this.GetItem(actorId, itemId, -Mathf.Min(number, this.GetItemNumber(actorId, itemId)));
        if (this.GetItemNumber(actorId, itemId) == 0)
        {
            if (removeEmpty)
            {
                // The actor's dictionary exists here, because the GetItem call above creates it
                // when missing.
                this.actorItemsDate[actorId].Remove(itemId);
            }
            if (removeChange)
            {
                // This removes the item id's changes for every holder, since they are keyed by
                // item only.
                this.itemsChangeDate.Remove(itemId);
            }
        }
    }

    /// <summary>物品在两个持有者之间转移</summary>
    /// <param name="equipSlot">接收者装备该物品的装备栏，-1 为不装备</param>
    public void ChangeTwoActorItem(int fromId, int toId, int itemId, int number, int equipSlot = -1)
    {
        // The receiver never gets more than the sender held. If the sender holds 2 and 5 are asked
        // for, 2 move.
        number = Mathf.Min(number, this.GetItemNumber(fromId, itemId));
        this.LoseItem(fromId, itemId, number, true, false);
        this.GetItem(toId, itemId, number);
        if (equipSlot >= 0)
        {
            // Equipping happens after receipt, so SetActorEquip can take the item from the new
            // holdings.
            this.SetActorEquip(toId, equipSlot, itemId);
        }
    }

    /// <summary>改变物品耐久（901）与耐久上限（902），耐久保持在 0 与上限之间</summary>
    /// <param name="loseBroken">耐久为 0 时用掉一件物品</param>
    public void ChangeItemHp(int actorId, int itemId, int hpChange, int maxHpChange, bool loseBroken)
    {
        var item = this.itemsDate[itemId];
        // The maximum is updated first, so the current durability is clamped to the new maximum.
        // For example, 901=8 and 902=10 with changes -3 and -4 give 902=6 and 901=5.
        item[902] = Mathf.Max(int.Parse(item[902]) + maxHpChange, 0).ToString();
        item[901] = Mathf.Clamp(int.Parse(item[901]) + hpChange, 0, int.Parse(item[902])).ToString();
        // The stored string is compared, which is "0" exactly when the clamp hit its lower bound.
        if (loseBroken && item[901] == "0")
        {
            // removeChange is true, so a broken item loses its changes when the last unit goes.
            this.LoseItem(actorId, itemId, 1, true, true);
            // The next unit of a stack starts whole.
            if (this.GetItemNumber(actorId, itemId) > 0)
            {
                item[901] = item[902];
            }
        }
    }

    /// <summary>设置物品改变的数值</summary>
    /// <param name="removeZero">数值为 0 时移除该项</param>
    public void ChangItemDate(int itemId, int key, int value, bool removeZero)
    {
        if (!this.itemsChangeDate.ContainsKey(itemId))
        {
            this.itemsChangeDate.Add(itemId, new Dictionary<int, int>());
        }
        // Without removeZero, a 0 is stored as an entry.
        if (removeZero && value == 0)
        {
            this.itemsChangeDate[itemId].Remove(key);
        }
        else
        {
            this.itemsChangeDate[itemId][key] = value;
        }
    }

    /// <summary>改变角色对主角的好感（角色字段 21）</summary>
    /// <param name="updateFace">需要更新头像</param>
    /// <param name="updateFavor">更新人物列表中的好感</param>
    public void ChangeFavor(int actorId, int value, bool updateFace, bool updateFavor)
    {
        // Favor has no bound here.
        this.actorsDate[actorId][21] = (this.GetActorValue(actorId, 21, false) + value).ToString();
        if (updateFace)
        {
            // This only sets the flag. Redrawing is left to whoever reads needUpdateFace.
            this.needUpdateFace = true;
        }
        if (updateFavor)
        {
            // This refreshes the favor of the menu's current actor (acotrId), which need not be
            // actorId.
            ActorMenu.instance.UpdateActorListFavor();
        }
    }

    /// <summary>设置角色心情（角色字段 17），不超过上限</summary>
    /// <param name="add">为真时在原心情上增加，否则直接设置</param>
    public void SetActorMood(int actorId, int value, int max, bool add)
    {
        int mood = add ? this.GetActorValue(actorId, 17, false) + value : value;
        // Only an upper bound applies. A mood of 80 plus 30 with max 100 stores 100.
        this.actorsDate[actorId][17] = Mathf.Min(mood, max).ToString();
    }

    /// <summary>记录赠予角色的物品</summary>
    public void AddGiveItems(int actorId, int itemId)
    {
        if (!this.giveItemsDate.ContainsKey(actorId))
        {
            this.giveItemsDate.Add(actorId, new Dictionary<int, int>());
        }
        this.giveItemsDate[actorId][itemId] = this.giveItemsDate[actorId].GetValueOrDefault(itemId) + 1;
    }

    /// <summary>改变角色伤势，不低于 0，伤势项保留</summary>
    public void RemoveInjury(int actorId, int injury, int value)
    {
        // The entry is kept at 0 rather than removed.
        this.actorInjuryDate[actorId][injury] = Mathf.Max(this.actorInjuryDate[actorId][injury] + value, 0);
    }

    /// <summary>为文字设置颜色</summary>
    public string SetColoer(int colorId, string text)
    {
        // This wraps the text in a rich-text color tag whose value is entry 0 of the colour row.
        return "<color=" + this.colorDate[colorId][0] + ">" + text + "</color>";
    }

    /// <summary>播放音效</summary>
    public void PlayeSE(int id)
    {
        // The clip plays on the AudioSource attached to this same object.
        AudioSource audioSource = this.GetComponent<AudioSource>();
        audioSource.clip = this.seClips[id];
        audioSource.Play();
    }

    /// <summary>增加主角评分</summary>
    public void AddActorScore(int typ, int value)
    {
        this.actorScore[typ] = this.actorScore.GetValueOrDefault(typ) + value;
    }

    public void StartCalcCache()
    {
        this.calcCache = true;
    }

    /// <summary>停止计算缓存并清空</summary>
    public void StopCalcCache()
    {
        this.calcCache = false;
        this.gongFaFTypCache.Clear();
        this.gongFaBaseScoreCache.Clear();
        this.gongFaUsePowerCache.Clear();
    }

    private bool GetGongFaFTypCache(int actorId, int gongFaId, out int result)
    {
        return this.gongFaFTypCache.TryGetValue((actorId, gongFaId), out result);
    }

    private void AddGongFaFTypCache(int actorId, int gongFaId, int value)
    {
        this.gongFaFTypCache[(actorId, gongFaId)] = value;
    }

    private bool GetGongFaBaseScoreCache(int actorId, int gongFaId, out int result)
    {
        return this.gongFaBaseScoreCache.TryGetValue((actorId, gongFaId), out result);
    }

    private void AddGongFaBaseScoreCache(int actorId, int gongFaId, int value)
    {
        this.gongFaBaseScoreCache[(actorId, gongFaId)] = value;
    }

    private bool GetGongFaUsePowerCache(int actorId, int gongFaId, out int result)
    {
        return this.gongFaUsePowerCache.TryGetValue((actorId, gongFaId), out result);
    }

    private void AddGongFaUsePowerCache(int actorId, int gongFaId, int value)
    {
        this.gongFaUsePowerCache[(actorId, gongFaId)] = value;
    }

    public void AICache_RemoveQiTypAICache(int actorId)
    {
        this.qiTypAICache.Remove(actorId);
    }

    /// <summary>获取角色装备的功法（0 至 4 组）</summary>
    public Dictionary<int, int[]> GetActorEquipGongFa(int actorId)
    {
        return this.actorEquipGongFas[actorId];
    }

    /// <summary>获取角色的气运类型：所学功法等级合计最高的功法类型（功法字段 4）</summary>
    public int GetActorQiTyp(int actorId)
    {
        // The cache is read only while calcAICache is true.
        if (this.calcAICache && this.qiTypAICache.TryGetValue(actorId, out int result))
        {
            return result;
        }
        var levels = new Dictionary<int, int>();
        int qiTyp = 0;
        foreach (var gongFa in this.actorGongFas[actorId])
        {
            // Ties keep the type reached first, so the dictionary's enumeration order decides
            // them.
            int typ = int.Parse(this.gongFaDate[gongFa.Key][4]);
            levels[typ] = levels.GetValueOrDefault(typ) + gongFa.Value[0];
            // A type must strictly exceed the current best. For example, A (type 2, level 5), B
            // (type 3, level 5) and C (type 2, level 1) give 2. With no techniques the result is
            // 0.
            if (levels[typ] > levels.GetValueOrDefault(qiTyp))
            {
                qiTyp = typ;
            }
        }
        if (this.calcAICache)
        {
            this.qiTypAICache[actorId] = qiTyp;
        }
        return qiTyp;
    }

    /// <summary>按装备的功法设置角色的真气（角色字段 35 至 38）</summary>
    public void SetActorSP(int actorId)
    {
        int[] sp = new int[4];
        foreach (int[] gongFas in this.GetActorEquipGongFa(actorId).Values)
        {
            foreach (int gongFaId in gongFas)
            {
                // Ids of 0 or less mark empty positions and are skipped.
                if (gongFaId > 0)
                {
                    // Entry 7 lists "sp type&points per level" for each kind of sp the technique gives.
                    foreach (var arr in this.GetGongFaDateArr(gongFaId, 7))
                    {
                        // Each i0 must be 0 to 3. Convert.ToInt32 rounds halves to even, so an f1
                        // of 1.5 at level 3 adds 4.
                        sp[arr.i0] += Convert.ToInt32(arr.f1 * this.GetGongFaLevel(actorId, gongFaId)[0]);
                    }
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // All four fields are overwritten, so techniques no longer equipped stop counting.
            this.actorsDate[actorId][35 + i] = sp[i].ToString();
        }
    }

    /// <summary>获取角色真气上限</summary>
    /// <param name="typ">真气类型 0 至 3</param>
    /// <param name="withGongFa">计入装备功法给予的真气</param>
    public int GetMaxGongFaSp(int actorId, int typ, bool withGongFa)
    {
        // Fields 31 to 34 hold the base maximum, and 35 to 38 hold what SetActorSP derived.
        int maxSp = this.GetActorValue(actorId, 31 + typ, false);
        return withGongFa ? maxSp + this.GetActorValue(actorId, 35 + typ, false) : maxSp;
    }

    /// <summary>为其他角色选择武器（装备栏 301 至 303）</summary>
    public void SetActorEquipWeapon(int actorId, bool initialize)
    {
        this.SetActorEquipBest(actorId, 301, 303, initialize);
    }

    /// <summary>为其他角色选择其它装备（装备栏 304 至 312）</summary>
    public void SetActorEquipItem(int actorId, bool initialize)
    {
        this.SetActorEquipBest(actorId, 304, 312, initialize);
    }

    /// <summary>空的装备栏换上角色持有的最高品级的对应装备</summary>
    /// <param name="initialize">先卸下这些装备栏中的装备</param>
    private void SetActorEquipBest(int actorId, int firstSlot, int lastSlot, bool initialize)
    {
        for (int slot = firstSlot; slot <= lastSlot; slot++)
        {
            if (initialize)
            {
                // Unequipping returns the item to the holdings, so it can be chosen again below.
                this.SetActorEquip(actorId, slot, 0);
            }
            // Slots that are already filled are left alone.
            if (this.GetActorValue(actorId, slot, false) != 0)
            {
                continue;
            }
            // Weapon slots 301 to 303 take equip type 1 (item entry 1), and each later slot its own
            // type from 2 up.
            int equipTyp = slot <= 303 ? 1 : slot - 302;
            int bestItemId = 0;
            foreach (int itemId in this.actorItemsDate[actorId].Keys)
            {
                // The highest item entry 8 wins, and ties keep the item found first. The actor's
                // holdings row must exist.
                if (int.Parse(this.GetItemDate(itemId, 1, true)) == equipTyp && (bestItemId == 0 || int.Parse(this.GetItemDate(itemId, 8, true)) > int.Parse(this.GetItemDate(bestItemId, 8, true))))
                {
                    bestItemId = itemId;
                }
            }
            if (bestItemId > 0)
            {
                // Equipping is outside the loop over holdings, which it changes. A stack of more
                // than one unit can fill several slots.
                this.SetActorEquip(actorId, slot, bestItemId);
            }
        }
    }

    /// <summary>角色基础属性（角色字段 61 至 66）</summary>
    public int BaseAttr(int actorId, int index, int addValue)
    {
        return this.GetActorValue(actorId, 61 + index, false) + addValue;
    }

    public int GetActorValue(int actorId, int key, bool applyBonus)
    {
        return int.Parse(this.GetActorDate(actorId, key, applyBonus));
    }

    /// <summary>角色是否有这类关系（如 801）</summary>
    public bool HaveLifeDate(int actorId, int typ)
    {
        return this.actorLifeDate.ContainsKey(actorId) && this.actorLifeDate[actorId].ContainsKey(typ);
    }

    /// <summary>与角色有这类关系的角色</summary>
    /// <param name="livingOnly">只取仍有数据的角色</param>
    public List<int> GetLifeDateList(int actorId, int typ, bool livingOnly)
    {
        // The array is copied, so the list can be changed without touching the stored data.
        return new List<int>(this.actorLifeDate[actorId][typ]).FindAll(id => !livingOnly || this.actorsDate.ContainsKey(id));
    }

    /// <summary>角色名誉（角色字段 18）</summary>
    public int GetActorFame(int actorId)
    {
        return this.GetActorValue(actorId, 18, false);
    }

    /// <summary>角色立场：角色字段 4（0 至 100）每 20 为一档</summary>
    public int GetActorGoodness(int actorId)
    {
        // For example, field 4 = 57 gives 2, 100 gives 5 and is clamped to 4, and negative values
        // give 0.
        return Mathf.Clamp(this.GetActorValue(actorId, 4, false) / 20, 0, 4);
    }

    /// <summary>角色是否在战斗中：0 否，1 我方，2 敌方</summary>
    public int ActorIsInBattle(int actorId)
    {
        if (!this.battleStart)
        {
            return 0;
        }
        // An actor found in both lists counts as our side (1).
        return this.actorBattlerIdDate.Contains(actorId) ? 1 : (this.enemyBattlerIdDate.Contains(actorId) ? 2 : 0);
    }

    /// <summary>角色特性（角色字段 101）</summary>
    public List<int> GetActorFeature(int actorId)
    {
        return new List<int>(ParseArr(this.GetActorDate(actorId, 101, false)));
    }

    /// <summary>功法数据 "i0&amp;f1|i0&amp;f1"，空时为空列表</summary>
    public List<GongFaArr> GetGongFaDateArr(int gongFaId, int key)
    {
        var list = new List<GongFaArr>();
        if (this.gongFaDate[gongFaId].TryGetValue(key, out string text))
        {
            // For example, "1&2.5|3&1" gives (1, 2.5) and (3, 1).
            foreach (string pair in text.Split('|'))
            {
                string[] values = pair.Split('&');
                list.Add(new GongFaArr { i0 = int.Parse(values[0]), f1 = float.Parse(values[1]) });
            }
        }
        return list;
    }

    /// <summary>功法威力数据 "a&amp;b"</summary>
    public int[] GetGongFaFPowerDateArr(int key, int index)
    {
        return ParseArr(this.gongFaFPowerDate[key][index]);
    }
}
