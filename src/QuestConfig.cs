/*
 * An inspector-edited component holding one quest's rounds, prefab names, quests to unlock and
 * scoring options; QuestManager loads it from Resources.
 */
using UnityEngine;

public class QuestConfig : MonoBehaviour {

    public string questName;
    public RoundConfig[]  rounds;
    public string roundMapPrefabName;
    public string victoryPrefabName;
    public string finalePrefabName;
    public string[] unlockQuests;
    public bool scoringEnabled = true;
    public float victorySceneTimeout = -1;
}
