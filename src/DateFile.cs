/*
 * Keeps each actor's martial techniques and the main actor's skills as small int arrays in
 * dictionaries, and derives levels, comprehension, scores and powers from string data tables that
 * are parsed with int.Parse on every read. Stored arrays hold level, comprehension and failure
 * values, and the comprehension reported for the main actor also counts read book pages. Non-main
 * actors get their equipped techniques chosen automatically: slot list 0 is filled first, and the
 * bonuses in GetGongFaBasePower, GetGongFaNeedValue, GetGongFaMaxUsePower, GetGongFaUseNeed and
 * GetGongFaFTyp come from the techniques in that list whose comprehension is at least 5.
 * SetActorBattlePower then sums scores over all slots and stores the result as strings in
 * actorsDate. When calcCache is on, several results are cached per actor and technique.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DateFile : MonoBehaviour
{
    /// <summary>添加或改变角色功法等级</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    /// <param name="gongFaLevel">功法等级</param>
    /// <param name="gongFaFLevel">功法领悟度</param>
    /// <param name="badFLevel">功法败域度</param>
    public void ChangeActorGongFa(int actorId, int gongFaId, int gongFaLevel, int gongFaFLevel, int badFLevel, bool nomoUp = true)
    {
        // Under nomoUp the main actor's new techniques cap at 25, and all other cases cap at 100.
        // actorGongFas[actorId] must already hold a dictionary, because the indexer throws for a
        // missing actor.
        int maxLevel = (actorId == MianActorID() && nomoUp) ? 25 : 100;
        if (actorGongFas[actorId].ContainsKey(gongFaId))
        {
            if(actorId == MianActorID() && nomoUp)
            {
                // An existing technique's cap is the band its current level sits in. A level of 30
                // caps at 50, so adding 40 gives 70 and is clamped to 50. A level of exactly 25
                // caps at 25, so under nomoUp it stays at 25.
                maxLevel = actorGongFas[actorId][gongFaId][0] <= 25 ? 25 : (actorGongFas[actorId][gongFaId][0] <= 50 ? 50 : (actorGongFas[actorId][gongFaId][0] <= 75 ? 75 : 100));
            }
            // Negative deltas lower the level, but never below 0. The array layout is level,
            // comprehension, failure value.
            actorGongFas[actorId][gongFaId][0] = Mathf.Clamp(actorGongFas[actorId][gongFaId][0] + gongFaLevel, 0, maxLevel);
            // Comprehension and failure value both stay within 0 to 10, whatever the sign of the
            // deltas.
            actorGongFas[actorId][gongFaId][1] = Mathf.Clamp(actorGongFas[actorId][gongFaId][1] + gongFaFLevel, 0, 10);
            actorGongFas[actorId][gongFaId][2] = Mathf.Clamp(actorGongFas[actorId][gongFaId][2] + badFLevel, 0, 10);
        }
        else
        {
            // A new entry stores the clamped deltas directly as starting values.
            actorGongFas[actorId].Add(gongFaId, new int[]
            {
                Mathf.Clamp(gongFaLevel, 0, maxLevel),
                Mathf.Clamp(gongFaFLevel, 0, 10),
                Mathf.Clamp(badFLevel, 0, 10)
            });
            if (actorId == MianActorID())
            {
                // The score is added only the first time the main actor learns a technique. If
                // table entry 2 is "3", score 301 grows by 300.
                this.AddActorScore(301, int.Parse(this.gongFaDate[gongFaId][2])* 100);//功法评分
            }
        }
        if (calcAICache)
        {
            // Any change, whether a new or an existing technique, drops this actor's qi type AI
            // cache so it is rebuilt from the new values.
            AICache_RemoveQiTypAICache(actorId);
        }
    }

    /// <summary>添加或改变主角技艺等级</summary>
    /// <param name="skillId">技艺ID</param>
    /// <param name="level">技艺等级</param>
    /// <param name="fLevel">技艺领悟度</param>
    public void ChangeMianSkill(int skillId, int level, int fLevel, bool nomoUp = true)
    {
        // Uses the same band caps as ChangeActorGongFa, but applies them only to the main actor's
        // own skill table.
        int maxLevel = nomoUp ? 25 : 100;
        if (this.actorSkills.ContainsKey(skillId))
        {
            // The level comes from GetSkillLevel, which reports 0 while MianActorID() is 0. In
            // that case the new value is built from the delta alone.
            int skillLevel = GetSkillLevel(skillId);
            if(nomoUp)
            {
                // A skill at 60 caps at 75, so adding 30 gives 75, not 90.
                maxLevel = skillLevel <= 25 ? 25 : (skillLevel <= 50 ? 50 : (skillLevel <= 75 ? 75 : 100));
            }
            this.actorSkills[skillId][0] = Mathf.Clamp(skillLevel + level, 0, maxLevel);
            this.actorSkills[skillId][1] = Mathf.Clamp(this.actorSkills[skillId][1] + fLevel, 0, 10);
        }
        else
        {
            this.actorSkills.Add(skillId, new int[]
            {
                Mathf.Clamp(level, 0, maxLevel),
                Mathf.Clamp(fLevel, 0, 10)
            });
            // Skill score 201 rises by table entry 2 times 100, only when the skill is first
            // added.
            this.AddActorScore(201, int.Parse(this.skillDate[skillId][2])* 100);//技艺评分
        }
    }

    /// <summary>获取角色功法等级</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int[] GetGongFaLevel(int actorId, int gongFaId)
    {
        if (actorId == 0)
        {
            // Actor 0 gets one default array, and an unknown or zero technique gets a second one.
            // Callers can therefore index [0] to [2] without a lookup check.
            return this.DEFAULT_GONG_FA_LEVEL_DATE;
        }
        if (gongFaId != 0)
        {
            var actorGongFa = this.actorGongFas[actorId];
            if (actorGongFa.ContainsKey(gongFaId))
            {
                // Returns the stored array itself, so a write through the result changes the
                // actor's data.
                return actorGongFa[gongFaId];
            }
        }
        return this.DEFAULT_GONG_FA_LEVEL_DATE2;
    }

    /// <summary>获取角色功法领悟度</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaFLevel(int actorId, int gongFaId)
    {
        if (actorId == 0)
        {
            // Actor 0 is treated as fully comprehending every technique.
            return 10;
        }
        // For a technique the actor lacks, index 1 of the default array is used as the base value.
        int fLevel = GetGongFaLevel(actorId, gongFaId)[1];
        // Book pages add comprehension only for the main actor, and only for a technique they have
        // learned.
        if (actorId == this.MianActorID() && this.actorGongFas[actorId].ContainsKey(gongFaId) && this.gongFaBookPages.ContainsKey(gongFaId))
        {
            int[] pages = this.gongFaBookPages[gongFaId];
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i] == 1)
                {
                    // Each page marked 1 adds one point. A stored 6 with pages {1,0,1,1} gives 9.
                    fLevel++;
                }
            }
        }
        // The result is clamped to 10, so a stored 8 with three read pages reports 10, not 11.
        return Mathf.Clamp(fLevel, 0, 10);
    }

    /// <summary>获得功法的偏转 0:刚 1:柔</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaFTyp(int actorId, int gongFaId)
    {
        if (this.calcCache && this.GetGongFaFTypCache(actorId, gongFaId, out var result))
        {
            return result;
        }
        int fLevel = GetGongFaFLevel(actorId, gongFaId);
        // The base choice is 1 when the failure value exceeds half the comprehension, using
        // integer division. With comprehension 7 the threshold is 3, so a failure value of 4 gives
        // 1 and a value of 3 gives 0.
        int fTyp = ((this.GetGongFaLevel(actorId, gongFaId)[2] > fLevel / 2) ? 1 : 0);
        var gongFa = this.gongFaDate[gongFaId];
        // Only techniques with a positive table entry 1 can have their choice flipped by equipped
        // core techniques.
        if (int.Parse(gongFa[1]) > 0)
        {
            foreach (var coreGongFaId in GetActorEquipGongFa(actorId)[0])
            {
                if (coreGongFaId > 0 && GetGongFaFLevel(actorId, coreGongFaId) >= 5)
                {
                    // The core technique's own 0 or 1 picks table entry 103 or 104 as the key into
                    // gongFaFPowerDate.
                    int key = int.Parse(this.gongFaDate[coreGongFaId][103 + this.GetGongFaFTyp(actorId, coreGongFaId)]);
                    // Power entry 8 turns a 1 into 0 and entry 9 turns a 0 into 1 when it equals
                    // this technique's entry 4. The first core slot that matches decides the
                    // result.
                    if (fTyp == 1 && int.Parse(this.gongFaFPowerDate[key][8]) == int.Parse(gongFa[4]))
                    {
                        if (calcCache)
                        {
                            // Each return path stores its result when caching is on, so later
                            // calls for the same pair skip the core scan.
                            AddGongFaFTypCache(actorId, gongFaId, 0);
                        }
                        return 0;
                    }
                    if (fTyp == 0 && int.Parse(this.gongFaFPowerDate[key][9]) == int.Parse(gongFa[4]))
                    {
                        if (calcCache)
                        {
                            AddGongFaFTypCache(actorId, gongFaId, 1);
                        }
                        return 1;
                    }
                }
            }
        }
        if (calcCache)
        {
            AddGongFaFTypCache(actorId, gongFaId, fTyp);
        }
        return fTyp;
    }

    /// <summary>获取主角技艺等级</summary>
    /// <param name="skillId">技艺ID</param>
    public int GetSkillLevel(int skillId)
    {
        if(this.MianActorID() == 0)
        {
            // With no main actor, every skill reads as level 0.
            return 0;
        }
        int level = 0;
        if(this.actorSkills.ContainsKey(skillId))
        {
            level = this.actorSkills[skillId][0];
        }
        return level;
    }

    /// <summary>获取主角技艺领悟度</summary>
    /// <param name="skillId">技艺ID</param>
    public int GetSkillFLevel(int skillId)
    {
        // Like GetGongFaFLevel, this adds one point per page marked 1 and clamps to 10, but it
        // only works for skills already learned.
        if(this.MianActorID() == 0)
        {
            return 0;
        }
        int fLevel = 0;
        if(this.actorSkills.ContainsKey(skillId))
        {
            fLevel = this.actorSkills[skillId][1];
            if(this.skillBookPages.ContainsKey(skillId))
            {
                for(int i = 0; i < this.skillBookPages[skillId].Length; i++)
                {
                    if(this.skillBookPages[skillId][i] == 1)
                    {
                        fLevel++;
                    }
                }
            }
        }
        return Mathf.Clamp(fLevel, 0, 10);
    }

    /// <summary>获得技艺类型的等级或数量</summary>
    /// <param name="typ">技艺类型</param>
    /// <param name="getSize">是否获得数量</param>
    public int GetFamilySkillLevel(int typ, bool getSize = false)
    {
        if(this.MianActorID() == 0)
        {
            return 0;
        }
        int powerSum = 0;
        int skillSize = 0;
        // Row typ lists nine skill ids in entries 1 to 9. Entry 0 is not read here.
        var skillIdList = this.baseSkillDate[typ];
        for(int i = 0; i < 9; i++)
        {
            int skillId = int.Parse(skillIdList[i + 1]);
            if(this.actorSkills.ContainsKey(skillId))
            {
                // Each learned skill adds comprehension times skillDate entry 2. Two skills at
                // comprehension 10 with entries 3 and 5 add 30 + 50 = 80.
                powerSum += Convert.ToInt32(GetSkillFLevel(skillId) * int.Parse(skillDate[skillId][2]));
                skillSize++;
            }
        }
        if(StorySystem.instance.useFoodId > 0)
        {
            // The food bonus raises only the sum. The count returned with getSize is unchanged.
            powerSum += int.Parse(GetItemDate(StorySystem.instance.useFoodId, 50501 + typ, true));
        }
        return getSize ? skillSize : powerSum;
    }

    /// <summary>获取对应类型的功法等级或数量</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="typ">对应类型</param>
    /// <param name="getSize">是否需要获取数量</param>
    public int GetFamilyGongFaLevel(int actorId, int typ, bool getSize = false)
    {
        if(actorId == 0)
        {
            return 0;
        }
        int powerSum = 0;
        int gongFaSize = 0;
        // One slot per tierIndex from 1 to 9. Table entry 2 minus 1 is the slot index, so a tierIndex
        // outside 1 to 9 would fall outside this array.
        int[] tierPowers = new int[9];
        // The keys are copied into a list before iterating, so the loop does not walk the live key
        // collection.
        List<int> gongFaIds = new List<int>(this.actorGongFas[actorId].Keys);
        for (int i = 0; i < gongFaIds.Count; i++)
        {
            int gongFaId = gongFaIds[i];
            if (int.Parse(gongFaDate[gongFaId][1]) == typ)
            {
                int tierIndex = int.Parse(gongFaDate[gongFaId][2]) - 1;
                // Convert.ToInt32 rounds half to even. Comprehension 7 times entry 5 of 1.5 is
                // 10.5, which becomes 10.
                int power = Convert.ToInt32(GetGongFaFLevel(actorId, gongFaId) * float.Parse(gongFaDate[gongFaId][5]));
                // Only the strongest technique of each tierIndex counts toward the sum, while the size
                // count still includes every matching technique. Two tierIndex-3 techniques scoring 40
                // and 60 add 60, not 100.
                if (power > tierPowers[tierIndex])
                {
                    tierPowers[tierIndex] = power;
                }
                gongFaSize++;
            }
        }
        for(int i = 0; i < tierPowers.Length; i++)
        {
            powerSum += tierPowers[i];
        }
        // The food bonus applies only to the main actor, unlike the per-technique sum above.
        if(actorId == this.MianActorID() && StorySystem.instance.useFoodId > 0)
        {
            powerSum += int.Parse(GetItemDate(StorySystem.instance.useFoodId, 50601 + typ, true));
        }
        return getSize ? gongFaSize : powerSum;
    }

    /// <summary>获取功法基础评分（包括功法等级与领悟的评分）</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaBaseScore(int actorId, int gongFaId)
    {
        if(this.calcCache && this.GetGongFaBaseScoreCache(actorId, gongFaId, out int cachedScore))
        {
            return cachedScore;
        }
        // The score starts with table entry 2 times 50, then adds base power and use power. Both
        // of those are affected by the currently equipped core slots.
        int result = int.Parse(this.gongFaDate[gongFaId][2]) * 50 + this.GetGongFaBasePower(actorId, gongFaId) + this.GetGongFaUsePower(actorId, gongFaId);
        int level = this.GetGongFaLevel(actorId, gongFaId)[0];
        int scaledFLevel = this.GetGongFaFLevel(actorId, gongFaId) * 10;
        // A finished level of 100 counts 1.5 times, giving 150, while 99 counts as 99.
        result += level * (level >= 100 ? 150 : 100) / 100;
        // Comprehension is scaled by 10. From 5 upward it counts 2.5 times, so 5 gives 125 and 10
        // gives 250, while 4 gives only 40.
        result += scaledFLevel * (scaledFLevel >= 50 ? 250 : 100) / 100;
        if(this.calcCache)
        {
            AddGongFaBaseScoreCache(actorId, gongFaId, result);
        }
        return result;
    }

    /// <summary>设置角色功法装备</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="initialize">是否初始化功法类型</param>
    /// <param name="updateBattleScore">是否更新战斗评分</param>
    public void SetActorEquipGongFa(int actorId, bool initialize, bool updateBattleScore)
    {
        // Only non-main actors get their equipment rebuilt. For the main actor, this method only
        // refreshes the battle score when asked.
        if(actorId != this.MianActorID())
        {
            // The candidate lists are a shared scratch array that is cleared on each call. Their
            // contents are valid only during this call.
            var baseData = this.actorEquipGongFa_baseGongFa;
            for(int i = 0; i < baseData.Length; i++)
            {
                baseData[i].Clear();
            }
            Dictionary<int, int[]> equplist;
            if(!this.actorEquipGongFas.ContainsKey(actorId))
            {
                //创建装备列表
                equplist = new Dictionary<int, int[]>
                {
                    { 0, new int[4] },
                    { 1, new int[9] },
                    { 2, new int[9] },
                    { 3, new int[9] },
                    { 4, new int[9] }
                };
                // The layout is four core slots in list 0 and nine slots in each of lists 1 to 4.
                // SetActorBattlePower reads exactly these counts.
                this.actorEquipGongFas.Add(actorId, equplist);
            }
            else
            {
                equplist = this.actorEquipGongFas[actorId];
                for(int i = 0; i < 5; i++)
                {
                    var array = equplist[i];
                    for(int j = 0; j < array.Length; j++)
                    {
                        // Existing slots are zeroed rather than replaced, so references to these
                        // arrays stay valid.
                        array[j] = 0;
                    }
                }
            }
            //筛选功法
            if(this.actorGongFas.ContainsKey(actorId))
            {
                var actorGongFa = new List<int>(this.actorGongFas[actorId].Keys);
                for(int i = 0; i < actorGongFa.Count; i++)
                {
                    int gongFaId = actorGongFa[i];
                    // Table entry 6 chooses the candidate list. A negative value keeps the
                    // technique out of every slot, and a value must stay below baseData.Length.
                    int baseDataIndex = int.Parse(this.gongFaDate[gongFaId][6]);
                    if(baseDataIndex >= 0)
                    {
                        // Scores are computed once here, against the equipment in place before
                        // this rebuild.
                        int gongFaScore = this.GetGongFaBaseScore(actorId, gongFaId);
                        baseData[baseDataIndex].Add(new int[]{ gongFaId, gongFaScore });
                    }
                }
            }
            //检索人物性格对应的气运装备数
            bool sex = int.Parse(GetActorDate(actorId, 6, false)) == 2;
            int actorWG = int.Parse(GetActorDate(actorId, 19, false));
            // Slot counts shrink as the absolute value of actor entry 20 grows. An entry of -4
            // gives 6, which maps to sizes {2,4,3,3,3}.
            int actorWGMax = 10 - Mathf.Abs(int.Parse(GetActorDate(actorId, 20, false)));
            int[] size = new int[] { 4, 9, 9, 9, 9 };
            // When actor entry 6 is 2, or when the count falls outside 1 to 9, all slots stay at
            // {4,9,9,9,9}.
            if (!sex)
            {
                switch (actorWGMax)
                {
                    case 1:
                        size[0] = 1;
                        size[1] = 1;
                        size[2] = 0;
                        size[3] = 0;
                        size[4] = 0;
                        break;
                    case 2:
                        size[0] = 1;
                        size[1] = 1;
                        size[2] = 1;
                        size[3] = 0;
                        size[4] = 0;
                        break;
                    case 3:
                        size[0] = 1;
                        size[1] = 2;
                        size[2] = 1;
                        size[3] = 1;
                        size[4] = 0;
                        break;
                    case 4:
                        size[0] = 2;
                        size[1] = 2;
                        size[2] = 2;
                        size[3] = 2;
                        size[4] = 1;
                        break;
                    case 5:
                        size[0] = 2;
                        size[1] = 3;
                        size[2] = 2;
                        size[3] = 2;
                        size[4] = 2;
                        break;
                    case 6:
                        size[0] = 2;
                        size[1] = 4;
                        size[2] = 3;
                        size[3] = 3;
                        size[4] = 3;
                        break;
                    case 7:
                        size[0] = 3;
                        size[1] = 5;
                        size[2] = 4;
                        size[3] = 4;
                        size[4] = 4;
                        break;
                    case 8:
                        size[0] = 3;
                        size[1] = 6;
                        size[2] = 5;
                        size[3] = 5;
                        size[4] = 5;
                        break;
                    case 9:
                        size[0] = 3;
                        size[1] = 6;
                        size[2] = 6;
                        size[3] = 6;
                        size[4] = 6;
                        break;
                }
            }
            //获取气运专精对应的5类功法（基础，内功，绝技，轻功，秘术）
            var dictionary = this.qiValueStateDate[this.GetActorQiTyp(actorId)];
            // Index 0 is a filler, so indices 1 to 4 line up with entries 1 to 4 of the qi state
            // row.
            int[] qiStateTyps = new int[]
            {
                0,
                int.Parse(dictionary[1]),
                int.Parse(dictionary[2]),
                int.Parse(dictionary[3]),
                int.Parse(dictionary[4])
            };
            //筛选最低要求的功法
            int gongFaId2 = 0;
            //筛选相克属性出一个功法下
            var coreCandidates = baseData[0];
            // The first core slot prefers techniques matching qi entries 1 or 2, penalises those
            // matching 3 or 4, and rewards a match with actor entry 19.
            if(coreCandidates.Count > 0)
            {
                int bestScore = 0;
                int index = 0;
                for(int i = 0; i < coreCandidates.Count; i++)
                {
                    var data = coreCandidates[i];
                    int gongFaId3 = data[0];
                    var gongFa = this.gongFaDate[gongFaId3];
                    int candidateTyp = int.Parse(gongFa[4]);
                    int score = data[1] + int.Parse(gongFa[14]);
                    score -= (candidateTyp == qiStateTyps[3] || candidateTyp == qiStateTyps[4]) ? 100 : 0;
                    score += (candidateTyp == qiStateTyps[1] || candidateTyp == qiStateTyps[2]) ? 100 : 0;
                    score += (int.Parse(gongFa[3]) == actorWG) ? 100 : 0;
                    // The comparison is strict and starts from 0, so a candidate scoring 0 or less
                    // is never chosen, and ties keep the earliest one. A score of 400 plus weight
                    // 20, plus 100 for a favoured type and 100 for entry 3 matching, totals 620.
                    if(score > bestScore)
                    {
                        bestScore = score;
                        index = i;
                        gongFaId2 = gongFaId3;
                    }
                }
                if(gongFaId2 != 0)
                {
                    // The chosen candidate is removed so the loop below cannot place it twice.
                    coreCandidates.Remove(coreCandidates[index]);
                }
            }
            int[] coreSlots = equplist[0];
            // If nothing qualified, slot 0 is set to 0.
            coreSlots[0] = gongFaId2;
            // The first core's entry 4 becomes the preferred type for every remaining slot in all
            // lists. With no first core, row 0 of gongFaDate is read.
            int gongFaTyp = int.Parse(this.gongFaDate[gongFaId2][4]);
            for(int i = 1; i < size[0]; i++)
            {
                int bestScore = 0;
                int index = 0;
                int gongFaId4 = 0;
                for(int j = 0; j < coreCandidates.Count; j++)
                {
                    var data = coreCandidates[j];
                    int gongFaId5 = data[0];
                    var gongFa = gongFaDate[gongFaId5];
                    int weight = int.Parse(gongFa[14]);
                    // A weight of 99999 takes the slot outright. bestScore jumps to 99999, so only
                    // a later 99999 entry can replace it within the same pass.
                    if(weight == 99999)
                    {
                        bestScore = weight;
                        index = j;
                        gongFaId4 = gongFaId5;
                    }
                    else
                    {
                        int candidateTyp = int.Parse(gongFa[4]);
                        int score = data[1] + weight;
                        // Here a type of 0 or a match with the first core earns 100. The qi state
                        // bonuses no longer apply.
                        score += (candidateTyp == 0 || candidateTyp == gongFaTyp) ? 100 : 0;
                        score += (int.Parse(gongFa[3]) == actorWG) ? 100 : 0;
                        if(score > bestScore)
                        {
                            bestScore = score;
                            index = j;
                            gongFaId4 = gongFaId5;
                        }
                    }
                }
                //检索到功法时将其移除
                if(gongFaId4 > 0)
                {
                    coreSlots[i] = gongFaId4;
                    coreCandidates.Remove(coreCandidates[index]);
                    // The loop stops early once no candidates remain. If a pass picks nothing,
                    // that slot simply stays 0.
                    if(coreCandidates.Count <= 0)
                    {
                        break;
                    }
                }
            }
            if(this.calcCache)
            {
                // The cache is restarted once the core slots are set. Cached base scores, use
                // powers and choice values depend on the core slots.
                this.StopCalcCache();
                this.StartCalcCache();
            }
            //筛选其它类型的功法
            for(int i = 1; i < 5; i++)
            {
                int[] slots = equplist[i];
                var candidates = baseData[i];
                // Each list fills up to its size from the table above, using the same rules as the
                // extra core slots.
                for(int j = 0; j < size[i]; j++)
                {
                    int bestScore = 0;
                    int index = 0;
                    int gongFaId6 = 0;
                    for(int k = 0; k < candidates.Count; k++)
                    {
                        var data = candidates[k];
                        int gongFaId7 = data[0];
                        var gongFa = this.gongFaDate[gongFaId7];
                        int weight = int.Parse(gongFa[14]);
                        if(weight == 99999)
                        {
                            bestScore = weight;
                            index = k;
                            gongFaId6 = gongFaId7;
                        }
                        else
                        {
                            int candidateTyp = int.Parse(gongFa[4]);
                            int score = data[1] + weight;
                            score += (candidateTyp == 0 || candidateTyp == gongFaTyp) ? 100 : 0;
                            score += (int.Parse(gongFa[3]) == actorWG) ? 100 : 0;
                            if(score > bestScore)
                            {
                                bestScore = score;
                                index = k;
                                gongFaId6 = gongFaId7;
                            }
                        }
                    }
                    if(gongFaId6 > 0)
                    {
                        slots[j] = gongFaId6;
                        candidates.Remove(candidates[index]);
                        if(candidates.Count <= 0)
                        {
                            break;
                        }
                    }
                }
            }
            // Sp and equipped items are set only after every technique slot is final.
            this.SetActorSP(actorId);
            //设置装备的武器与物品
            this.SetActorEquipWeapon(actorId, initialize);
            this.SetActorEquipItem(actorId, initialize);
        }
        // This also runs for the main actor, whose slots were not touched above.
        if(updateBattleScore)
        {
            SetActorBattlePower(actorId);
        }
    }

    /// <summary>设置战斗评分</summary>
    /// <param name="actorId">角色ID</param>
    public void SetActorBattlePower(int actorId)
    {
        int[] actorPowerDate = new int[2];
        int actorPowerSub = 0;
        // The dictionary is copied, but its slot arrays are shared with the stored equipment.
        var equipGongFaList = new Dictionary<int, int[]>(this.GetActorEquipGongFa(actorId));
        for(int i = 0; i < 5; i++)
        {
            // Slot counts are fixed at 4 and 9, matching the arrays created in
            // SetActorEquipGongFa.
            int slotCount = i == 0 ? 4 : 9;
            for(int j = 0; j < slotCount; j++)
            {
                int gongFaId = equipGongFaList[i][j];
                if(gongFaId > 0)
                {
                    actorPowerDate[0] += this.GetGongFaBaseScore(actorId, gongFaId);
                    // Only techniques with table entry 6 equal to 1 add to the damage total in
                    // index 1.
                    if(int.Parse(this.gongFaDate[gongFaId][6]) == 1)
                    {
                        actorPowerSub++;
                        actorPowerDate[1] += BattleVaule.instance.SetGongFaSpDamage(actorId, gongFaId);
                    }
                }
            }
        }
        if(actorPowerSub > 0)
        {
            // Index 1 becomes an average. Damages of 90, 120 and 150 give 120.
            actorPowerDate[1] /= actorPowerSub;
        }
        actorPowerDate[0] += this.GetMaxGongFaSp(actorId, 0, true) * 40;
        actorPowerDate[0] += this.GetMaxGongFaSp(actorId, 1, true) * 40;
        actorPowerDate[0] += this.GetMaxGongFaSp(actorId, 2, true) * 40;
        actorPowerDate[0] += this.GetMaxGongFaSp(actorId, 3, true) * 40;
        // Actor entry 901 weighs 500 per point.
        actorPowerDate[0] += int.Parse(GetActorDate(actorId, 901, false)) * 500;
        for(int i = 0; i < 6; i++)
        {
            actorPowerDate[0] += this.BaseAttr(actorId, i, 0) * 3;
            actorPowerDate[0] += BattleVaule.instance.GetDeferDefuse(true, actorId, false, i, 0) * 3;
        }
        // Most of these values are measured from a baseline of 100. A value of 120 adds 100, while
        // entries 1103 and 1104 subtract instead.
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1101, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1102, true)) - 100) * 5;
        actorPowerDate[0] -= (int.Parse(GetActorDate(actorId, 1103, true)) - 100) * 5;
        actorPowerDate[0] -= (int.Parse(GetActorDate(actorId, 1104, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 92, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 93, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 94, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 95, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 96, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 97, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 98, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 22, true)) - 100) * 2;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1107, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1108, true)) - 100) * 5;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1106, true)) - 100) * 5;
        actorPowerDate[0] += (BattleVaule.instance.GetMoveSpeed(false, actorId, false, true, 0) - 100) * 2;
        actorPowerDate[0] += (int.Parse(GetActorDate(actorId, 1111, true)) - 100) * 5;
        for(int i = 0; i < 16; i++)
        {
            // Entries 501 to 516 add two per point, and entries 601 to 614 below add four.
            actorPowerDate[0] += int.Parse(GetActorDate(actorId, 501 + i, true)) * 2;
        }
        for(int i = 0; i < 14; i++)
        {
            actorPowerDate[0] += int.Parse(GetActorDate(actorId, 601 + i, true)) * 4;
        }
        for(int i = 0; i < 12; i++)
        {
            int itemId = int.Parse(this.GetActorDate(actorId, 301 + i, false));
            if(itemId > 0)
            {
                // Each of the twelve item slots in entries 301 to 312 adds item entry 8 times 50
                // when the slot holds an item.
                actorPowerDate[0] += int.Parse(GetItemDate(itemId, 8, true)) * 50;
            }
        }
        if(ActorMenu.instance != null)
        {
            int actorPoison = 0;
            int actorMaxPoison = 0;
            for(int i = 0; i < 6; i++)
            {
                actorPoison += ActorMenu.instance.Poison(actorId, i, true);
                actorMaxPoison += ActorMenu.instance.MaxPoison(actorId, i);
            }
            // Max(…, 1) keeps a zero maximum from dividing by zero. Poison at 20 percent of its
            // maximum keeps 80 percent of the score.
            int poisonShare = actorPoison * 100 / Mathf.Max(actorMaxPoison, 1);
            // This takes the share that Hp plus Sp, as ActorMenu reports them with the true flag,
            // form of MaxHp plus MaxSp.
            int missingShare = (ActorMenu.instance.Hp(actorId, true) + ActorMenu.instance.Sp(actorId, true)) * 100 / Mathf.Max(ActorMenu.instance.MaxHp(actorId) + ActorMenu.instance.MaxSp(actorId), 1);
            actorPowerDate[0] = actorPowerDate[0] * Mathf.Max(100 - poisonShare, 0) / 100;
            // Both reductions apply in turn with integer division. Shares of 20 and 30 leave 1000
            // as 800 and then 560, and any share of 100 or more gives 0.
            actorPowerDate[0] = actorPowerDate[0] * Mathf.Max(100 - missingShare, 0) / 100;
        }
        // Results are stored as strings in entries 993 and 994, which other readers must parse
        // back.
        this.actorsDate[actorId][993] = actorPowerDate[0].ToString();
        this.actorsDate[actorId][994] = actorPowerDate[1].ToString();
    }

    /// <summary>功法基础威力（与对应气运，性格相克的功法将会有额外的威力）</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaBasePower(int actorId, int gongFaId)
    {
        if(actorId == 0 || gongFaId == 0)
        {
            // Actor 0 or technique 0 gets the neutral 100.
            return 100;
        }
        int num = 100;
        if(this.GetGongFaLevel(actorId, gongFaId)[0] >= 100)
        {
            // A technique at level 100 adds entry 999 minus 100, so an entry of 130 gives +30.
            num += int.Parse(this.gongFaDate[gongFaId][999]) - 100;
        }
        var dictionary = this.gongFaDate[gongFaId];
        int num2 = int.Parse(dictionary[4]);
        int actorQiTyp = this.GetActorQiTyp(actorId);
        int num3 = int.Parse(this.qiValueStateDate[actorQiTyp][1]);
        int num4 = int.Parse(this.qiValueStateDate[actorQiTyp][2]);
        // A 0 in qi entry 1 or 2 counts as a match for every technique, so the bonus in entry 101
        // then applies to all of them.
        if(num3 == 0 || num3 == num2 || num4 == 0 || num4 == num2)
        {
            num += int.Parse(this.qiValueStateDate[actorQiTyp][101]);
        }
        int num5 = int.Parse(this.qiValueStateDate[actorQiTyp][3]);
        int num6 = int.Parse(this.qiValueStateDate[actorQiTyp][4]);
        // The penalty side works the same way, using entries 3 and 4 and subtracting entry 102. A
        // technique can get both the bonus and the penalty.
        if(num5 == 0 || num5 == num2 || num6 == 0 || num6 == num2)
        {
            num -= int.Parse(this.qiValueStateDate[actorQiTyp][102]);
        }
        if(int.Parse(this.gongFaDate[gongFaId][1]) > 0)
        {
            var array = this.GetActorEquipGongFa(actorId)[0];
            // Every qualifying core slot adds its bonuses again, so two matching cores give twice
            // the amount.
            foreach(int num7 in array)
            {
                if(num7 > 0 && GetGongFaFLevel(actorId, num7) >= 5)
                {
                    int key = int.Parse(this.gongFaDate[num7][103 + this.GetGongFaFTyp(actorId, num7)]);
                    int num8 = int.Parse(this.gongFaFPowerDate[key][2]);
                    if(num8 > 0 && int.Parse(this.gongFaDate[gongFaId][3]) == num8)
                    {
                        num += 10;
                    }
                    // Power entry 3 is read as "type&bonus" and must contain '&', otherwise
                    // indexing [1] throws.
                    int num9 = int.Parse(this.gongFaFPowerDate[key][3].Split(new char[]
                    {
                        '&'
                    })[1]);
                    if(num9 > 0)
                    {
                        int num10 = int.Parse(this.gongFaFPowerDate[key][3].Split(new char[]
                        {
                            '&'
                        })[0]);
                        if(int.Parse(this.gongFaDate[gongFaId][4]) == num10)
                        {
                            num += num9;
                        }
                    }
                    int num11 = int.Parse(this.gongFaFPowerDate[key][201]);
                    if(num11 > 0)
                    {
                        int num12 = int.Parse(this.GetActorDate(actorId, 4, false));
                        if(num12 >= 60)
                        {
                            // With actor entry 4 at 60 or more, the multiplier is min(v,100)/20 −
                            // 2. A value of 60 gives 1, 85 gives 2 and 100 gives 3.
                            num += (Mathf.Min(num12, 100) / 20 - 2) * num11;
                        }
                    }
                    int num13 = int.Parse(this.gongFaFPowerDate[key][202]);
                    if(num13 > 0)
                    {
                        int num14 = int.Parse(this.GetActorDate(actorId, 4, false));
                        if(num14 <= 40)
                        {
                            // With entry 4 at 40 or less, the multiplier is (60 − max(v,0))/20. A
                            // value of 40 gives 1, 30 also gives 1, 20 gives 2 and 0 gives 3.
                            num += (60 - Mathf.Max(num14, 0)) / 20 * num13;
                        }
                    }
                    int num15 = int.Parse(this.gongFaFPowerDate[key][111]);
                    int num16 = int.Parse(this.gongFaFPowerDate[key][112]);
                    if(num15 > 0 || num16 > 0)
                    {
                        if(this.HaveLifeDate(actorId, 801))
                        {
                            int num17 = 0;
                            int num18 = 0;
                            var lifeDateList = this.GetLifeDateList(actorId, 801, true);
                            for(int i = 0; i < lifeDateList.Count; i++)
                            {
                                // Each related actor from life record 801 counts once. Fame of 75
                                // or more adds entry 111, and fame of −75 or less adds entry 112.
                                int actorFame = this.GetActorFame(lifeDateList[i]);
                                if(actorFame >= 75)
                                {
                                    num17 += num15;
                                }
                                else if(actorFame <= -75)
                                {
                                    num18 += num16;
                                }
                            }
                            num += num17 + num18;
                        }
                    }
                    var data = this.gongFaFPowerDate[key];
                    if(this.ActorIsInBattle(actorId) != 0)
                    {
                        int num19 = int.Parse(data[151]);
                        if(num19 > 0)
                        {
                            // Only the first battler on each side is compared. Equal goodness
                            // earns entry 151 and different goodness earns entry 152.
                            if(this.GetActorGoodness(this.actorBattlerIdDate[0]) == this.GetActorGoodness(this.enemyBattlerIdDate[0]))
                            {
                                num += num19;
                            }
                        }
                        int num20 = int.Parse(data[152]);
                        if(num20 > 0)
                        {
                            if(this.GetActorGoodness(this.actorBattlerIdDate[0]) != this.GetActorGoodness(this.enemyBattlerIdDate[0]))
                            {
                                num += num20;
                            }
                        }
                        int num21 = int.Parse(data[181]);
                        int num22 = int.Parse(data[182]);
                        if(num21 > 0 || num22 > 0)
                        {
                            int MaxSp1 = 0;
                            int MaxSp2 = 0;
                            for(int index = 0; index < 4; index++)
                            {
                                MaxSp1 += this.GetMaxGongFaSp(actorId, index, false);
                                MaxSp2 += this.GetMaxGongFaSp(actorId, index, true);
                            }
                            // Only one branch can apply. If the true-flag maximum Sp is 130
                            // against 100, and entry 181 is positive, the bonus is 10.
                            if(num21 > 0 && MaxSp2 > MaxSp1)
                            {
                                num += (MaxSp2 - MaxSp1) / 3;
                            }
                            else if(num22 > 0 && MaxSp1 > MaxSp2)
                            {
                                num += (MaxSp1 - MaxSp2) / 3;
                            }
                        }
                    }
                    int num23 = int.Parse(data[191]);
                    int num24 = int.Parse(data[192]);
                    int num25 = int.Parse(data[161]);
                    int num26 = int.Parse(data[162]);
                    if(num23 > 0 || num24 > 0 || num25 > 0 || num26 > 0)
                    {
                        var actorFeature = this.GetActorFeature(actorId);
                        // Entries 161 and 162 depend on actor entry 14 being 1 or 2, and both also
                        // require sexFeatureTyp among the actor's features.
                        if(num25 > 0 && int.Parse(this.GetActorDate(actorId, 14, false)) == 1 && actorFeature.Contains(sexFeatureTyp))
                        {
                            num += num25;
                        }
                        if(num26 > 0 && int.Parse(this.GetActorDate(actorId, 14, false)) == 2 && actorFeature.Contains(sexFeatureTyp))
                        {
                            num += num26;
                        }
                        if(num23 > 0 || num24 > 0)
                        {
                            int num27 = 0;
                            int num28 = 0;
                            for(int j = 0; j < actorFeature.Count; j++)
                            {
                                int num29 = int.Parse(this.actorFeaturesDate[actorFeature[j]][4]);
                                if(num29 > 0 && num23 > 0)
                                {
                                    // A positive feature entry 4 scales by entry 191, and a
                                    // negative one by entry 192 on its absolute value. Values 2
                                    // and −1 with 5 and 3 give 10 + 3.
                                    num27 += num29 * num23;
                                }
                                if(num29 < 0 && num24 > 0)
                                {
                                    num28 += Mathf.Abs(num29) * num24;
                                }
                            }
                            num += num27 + num28;
                        }
                    }
                }
            }
        }
        return num;
    }

    /// <summary>获取功法威力（与角色能力与功法等级有关）</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaUsePower(int actorId, int gongFaId, int levelTyp = -1)
    {
        // Actor 0 is treated as fully capable, at 100 percent.
        if(actorId == 0)
        {
            return 100;
        }
        int cachedPower = 0;
        // Only the real-level case (levelTyp −1) is read from or written to the cache. Other
        // levelTyp values are computed fresh every time.
        if(calcCache && levelTyp == -1 && GetGongFaUsePowerCache(actorId, gongFaId, out cachedPower))
        {
            return cachedPower;
        }
        var arrList = this.GetGongFaDateArr(gongFaId, 710);
        if(arrList.Count > 0)
        {
            int powerSum = 0;
            // Any levelTyp other than −1 assumes a finished level of 100 and a failure value of 0.
            int level = levelTyp == -1 ? this.GetGongFaLevel(actorId, gongFaId)[0] : 100;
            int badFLevel = levelTyp == -1 ? this.GetGongFaLevel(actorId, gongFaId)[2] : 0;
            int maxUsePower = this.GetGongFaMaxUsePower(actorId, gongFaId, levelTyp);
            for(int i = 0; i < arrList.Count; i++)
            {
                int attrId = arrList[i].i0;
                float needFactor = arrList[i].f1;
                if(attrId <= 0 || needFactor <= 0f)
                {
                    // Entries with no attribute or no factor are skipped, but they still count in
                    // the divisor below.
                    continue;
                }
                int gongFaNeedValue = this.GetGongFaNeedValue(actorId, gongFaId, level, badFLevel, needFactor);
                // Each attribute gives 100 plus the percentage by which the actor exceeds the
                // need, capped at the maximum. A need of 100 with a value of 150 gives 150, which
                // a cap of 130 lowers to 130. A value of 50 gives 50.
                powerSum += Mathf.Min(100 + (this.GetActorValue(actorId, attrId, true) - gongFaNeedValue) * 100 / Mathf.Max(1, gongFaNeedValue), maxUsePower);
            }
            // The average has a floor of 20. Attributes at 130 and 50 average to 90.
            int result = Mathf.Max(20, powerSum / arrList.Count);
            if(calcCache && levelTyp == -1)
            {
                AddGongFaUsePowerCache(actorId, gongFaId, result);
            }
            return result;
        }
        if(calcCache && levelTyp == -1)
        {
            // A technique with no attribute list is cached as 0 and returns 0.
            AddGongFaUsePowerCache(actorId, gongFaId, 0);
        }
        return 0;
    }

    /// <summary>获取功法需要的数值量</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    /// <param name="gongFaLevel">功法等级</param>
    /// <param name="gongFaBadLevel">功法败域度</param>
    /// <param name="baseNeedValue">基础需要数值</param>
    public int GetGongFaNeedValue(int actorId, int gongFaId, int gongFaLevel, int gongFaBadLevel, float baseNeedValue)
    {
        int levelBand = 100;
        // Uses the same 25, 50, 75 and 100 bands as the level caps, so any level from 51 to 75
        // needs the same amount.
        if(gongFaLevel <= 25)
        {
            levelBand = 25;
        }
        else if(gongFaLevel <= 50)
        {
            levelBand = 50;
        }
        else if(gongFaLevel <= 75)
        {
            levelBand = 75;
        }
        int needValue = Convert.ToInt32(baseNeedValue * levelBand);
        // Each point of failure value lowers the factor by 5, and matching core techniques lower
        // it further.
        int factor = 150 - gongFaBadLevel * 5;
        foreach(int coreGongFaId in this.GetActorEquipGongFa(actorId)[0])
        {
            if(coreGongFaId > 0 && GetGongFaFLevel(actorId, coreGongFaId) >= 5)
            {
                int key = int.Parse(this.gongFaDate[coreGongFaId][103 + this.GetGongFaFTyp(actorId, coreGongFaId)]);
                int[] powerArr = this.GetGongFaFPowerDateArr(key, 11);
                int gongFaFPowerNeedValue = powerArr[1];
                if(gongFaFPowerNeedValue > 0 && powerArr[0] == int.Parse(this.gongFaDate[gongFaId][4]))
                {
                    factor -= gongFaFPowerNeedValue;
                }
            }
        }
        // For a base of 2.0 at level 60, the band is 75, giving 150. A failure value of 4 gives a
        // factor of 130. Then 150 × 130 / 500 = 39, and the result is 195, always a multiple of 5.
        return Convert.ToInt32(needValue * factor / 500f) * 5;
    }

    /// <summary>获取功法威力上限</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaMaxUsePower(int actorId, int gongFaId, int levelTyp = -1)
    {
        if(levelTyp != -1)
        {
            // A hypothetical levelTyp assumes comprehension 10 and a failure value of 0, giving
            // 100 plus entry 711 times 10.
            return 100 + int.Parse(this.gongFaDate[gongFaId][711]) * 10;
        }
        // Entry 711 scales comprehension minus failure value. With 711 = 3, comprehension 8 and
        // failure 2, the result is +18. The value goes negative when the failure value exceeds
        // comprehension.
        int powerBonus = int.Parse(this.gongFaDate[gongFaId][711]) * (this.GetGongFaFLevel(actorId, gongFaId) - GetGongFaLevel(actorId, gongFaId)[2]);
        if(int.Parse(this.gongFaDate[gongFaId][1]) > 0)
        {
            foreach(int coreGongFaId in this.GetActorEquipGongFa(actorId)[0])
            {
                if(coreGongFaId > 0 && GetGongFaFLevel(actorId, coreGongFaId) >= 5)
                {
                    int key = int.Parse(this.gongFaDate[coreGongFaId][103 + this.GetGongFaFTyp(actorId, coreGongFaId)]);
                    int entry3Value = int.Parse(this.gongFaFPowerDate[key][1]);
                    // A core technique whose power entry 1 equals this technique's entry 3 adds a
                    // flat 20.
                    if(entry3Value > 0 && int.Parse(this.gongFaDate[gongFaId][3]) == entry3Value)
                    {
                        powerBonus += 20;
                    }
                    // Array 10 of the power row holds a type and a bonus. The bonus applies when
                    // the type equals this technique's entry 4.
                    int[] powerArr = this.GetGongFaFPowerDateArr(key, 10);
                    int typBonus = powerArr[1];
                    if(typBonus > 0 && int.Parse(this.gongFaDate[gongFaId][4]) == powerArr[0])
                    {
                        powerBonus += typBonus;
                    }
                }
            }
        }
        return 100 + powerBonus;
    }

    /// <summary>获取功法消耗破绽预备度减少量</summary>
    /// <param name="actorId">角色ID</param>
    /// <param name="gongFaId">功法ID</param>
    public int GetGongFaUseNeed(int actorId, int gongFaId)
    {
        // Table entry 9 is the base cost before any core reductions.
        int result = int.Parse(this.gongFaDate[gongFaId][9]);
        int percent = 100;
        var equipGongFaList = new Dictionary<int, int[]>(this.GetActorEquipGongFa(actorId));
        for(int i = 0; i < equipGongFaList[0].Length; i++)
        {
            int coreGongFaId = equipGongFaList[0][i];
            if(coreGongFaId > 0 && GetGongFaFLevel(actorId, coreGongFaId) >= 5)
            {
                int key = int.Parse(this.gongFaDate[coreGongFaId][103 + this.GetGongFaFTyp(actorId, coreGongFaId)]);
                // Power entry 4 is read as "type&percent" and must contain '&'.
                int reduction = int.Parse(this.gongFaFPowerDate[key][4].Split(new char[]
                {
                    '&'
                })[1]);
                if(reduction > 0)
                {
                    int reductionTyp = int.Parse(this.gongFaFPowerDate[key][4].Split(new char[]
                    {
                        '&'
                    })[0]);
                    if(reductionTyp == int.Parse(this.gongFaDate[gongFaId][4]))
                    {
                        percent -= reduction;
                    }
                }
            }
        }
        // A base of 60 with reductions of 20 and 10 gives 60 × 70 / 100 = 42. A negative percent
        // clamps the result to 0.
        return Mathf.Clamp(result * percent / 100, 0, 100);
    }
}
