/*
 * Keeps quest and round progress as integer PlayerPrefs entries, under keys built from a quest
 * name and round index such as Quest[Kelp].Round[2].unlocked and .stars, where 1 means unlocked.
 * Quest order comes from the fixed allQuests list, and rounds count as unlocked only in an
 * unbroken run from round 0. QuestConfig components are loaded from Resources on first request and
 * cached for later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * In no way actually managing quests.  
 * 
 * Bah, probably, whatever.
 */
public class QuestManager {

    private static string[] allQuests = new[] {"Canyon", "Topside", "Kelp", "Wreck", "Tappy"};
    /// <summary>
    /// Filled by GetQuestConfig; a name is stored only once its config has been found.
    /// </summary>
    private static Dictionary<string,QuestConfig> questConfigs = new Dictionary<string,QuestConfig>();

    #region Quest-related

    /// <summary>
    /// Counts the quests listed after currentQuest, since a match resets the count: Kelp gives 2
    /// (Wreck, Tappy), and a name not in the list gives 5.
    /// </summary>
    public static int GetNumQuestsRemaining(String currentQuest) {
	int remaining = 0;
	for(int i=0; i<allQuests.Length; ++i) {
	    if(currentQuest.Equals(allQuests[i])) {
		remaining = 0;
	    } else {
		remaining++;
	    }
	}
	return remaining;
    }

    public static void UnlockNextQuest(QuestConfig currentQuest) {
	if(currentQuest.unlockQuests==null) {
	    return;
	}
	for(int i=0; i<currentQuest.unlockQuests.Length; ++i) {
	    SetIntPref(GetQuestKey(currentQuest.unlockQuests[i])+".unlocked", 1);
	}
    }

    /// <summary>
    /// Stops at the first locked round, so any rounds past a gap stay unlocked.
    /// </summary>
    public static void LockAllRounds(string quest) {
	int round = 0;
	while(IsUnlocked(quest,round)) {
	    SetIntPref(GetRoundKey(quest,round)+".unlocked",0);
	    round++;
	}
    }

    public static int GetNumQuestStars(string quest) {
	// The result is the lowest star count over all rounds, capped at 3. A quest with no rounds
	// gives 3, and the loop stops early once any round has 0.
	int min = 3;
	for(int i=0, n=GetQuestConfig(quest).rounds.Length; i<n; ++i) {
	    min = Mathf.Min(min, GetNumRoundStars(quest,i));
	    if(min==0) {
		break;
	    }
	}
	return min;
    }

    #endregion

    #region Round-related

    public static void UnlockFirstRound(String quest) {
	SetIntPref(GetRoundKey(quest,0)+".unlocked", 1);
    }

    public static void UnlockFirstQuest() {
	SetIntPref(GetQuestKey(allQuests[0])+".unlocked", 1);
	// Unlocks list entries 0 and 4, Canyon and Tappy.
	SetIntPref(GetQuestKey(allQuests[4])+".unlocked", 1);
    }

    public static void UnlockNextRound(String currentQuest, int currentRound) {
	SetIntPref(GetRoundKey(currentQuest, currentRound+1)+".unlocked", 1);
    }

    public static void UpdateRoundStars(string quest, int round, int numStars) {
	SetIntPref(GetRoundKey(quest,round)+".stars", numStars);
    }

    public static int GetNumRoundStars(string quest, int round) {
	return GetIntPref(GetRoundKey(quest,round)+".stars", 0);
    }

    public static bool IsUnlocked(string quest) {
	return GetIntPref(GetQuestKey(quest)+".unlocked", 0)==1;
    }

    public static bool IsUnlocked(string quest, int round) {

	return GetIntPref(GetRoundKey(quest,round)+".unlocked", 0)==1;
    }

    #endregion

    #region Helpers

    protected static string GetQuestKey(string quest) {
	return "Quest["+quest+"]";
    }

    protected static string GetRoundKey(string quest, int round) {
	return GetQuestKey(quest)+".Round["+round+"]";
    }

    public static int GetNumUnlockedQuests() {
	int n = 0;
	foreach(string q in allQuests) {
	    n += IsUnlocked(q) ? 1 : 0;
	}

	// Reports at least 1 even when no quest flag has been stored yet.
	return Mathf.Max(1,n);
    }

    public static int GetNumUnlockedRounds(string quest) {
	int i = 0;
	// Counts only the unbroken run from round 0, and reports at least 1.
	while(IsUnlocked(quest,i)) { i++; }
	return Mathf.Max(1,i);
    }

    public static string GetFirstQuest(){ 
	return allQuests[0]; 
    }

    /**
     * For debugging :)
     */
    public static void UnlockAllQuestsAndRounds() {

        for(int i=0; i<allQuests.Length; ++i) {
	    SetIntPref(GetQuestKey(allQuests[i])+".unlocked", 1);
            for(int j=0, n=GetQuestConfig(allQuests[i]).rounds.Length; j<n; ++j) {
		SetIntPref(GetRoundKey(allQuests[i],j)+".unlocked",1);
	    }
        }
    }

    private static void SetIntPref(string name, int value) {
	PlayerPrefs.SetInt(name, value);
    }

    private static int GetIntPref(string name, int defaultValue) {
	return PlayerPrefs.GetInt(name, defaultValue);
    }

    #endregion

    public static QuestConfig GetQuestConfig(string questName) {
	QuestConfig config = null;
	if(!questConfigs.TryGetValue(questName, out config)) {
	    // Every GameObject under the quest's folder is checked, and the last one carrying a
	    // QuestConfig wins. If none has one, null is returned and nothing is cached, so later
	    // calls load again.
	    UnityEngine.Object[] resources = Resources.LoadAll("QuestPacks/"+questName, typeof(GameObject));
	    foreach(GameObject resource in resources) {
		if(resource.GetComponent<QuestConfig>()!=null) {
		    config = resource.GetComponent<QuestConfig>();
		    questConfigs[questName]=config;
		}
	    }
	}
	return config;
    }
}
