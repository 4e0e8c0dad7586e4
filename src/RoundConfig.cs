/*
 * Describes one round: its fixed challenge list, optional random slot templates, default tuning
 * and star thresholds. GetChallenges returns the fixed list unless templates exist. In that case
 * it builds fresh ChallengeConfig objects that take tuning from each template and content from a
 * challenge drawn out of a ShuffleBag, steering away from the previous round's picks. GetNumStars
 * turns a mistake count into zero to three stars.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class RoundConfig {
    public int correctCandidatePercentage;
    public int threeStarThreshold;
    public string roundName;
    public string sceneName;
    public ChallengeConfig[] challenges;
    public AudioClip auditoryCluePrefix;
    public ChallengeConfig[] randomChallengeConfigs;
    public float spawnInterval = 1;
    public float candidateSpeed = 3;    // 3 is faster, at least for traditional marine animals
    public int hintAfter = 3;
    public int maxCorrectStreak = 1;
    public int maxIncorrectStreak = 10;
    public int numMistakes = 3;
    public int oneStarThreshold = 6;
    public int twoStarThreshold = 3;

    /// <summary>
    /// priorChallenges is read only on the random path; an empty list excludes nothing.
    /// </summary>
    public ChallengeConfig[] GetChallenges(List<ChallengeConfig> priorChallenges) {
        
        if(randomChallengeConfigs!=null && randomChallengeConfigs.Length>0) {
            return SelectRandomChallenges(priorChallenges);
        } else {
            return challenges;
        }
    }
    
    /**
     * Never select the same config twice in a row if it's possible to do otherwise.
     */
    private ChallengeConfig[] SelectRandomChallenges(List<ChallengeConfig> priorChallenges) {

	// Don't select a config that's the same as the last round
	List<ChallengeConfig> possibleConfigs = new List<ChallengeConfig>(challenges.Length);
	possibleConfigs.AddRange(challenges);
	// Prior picks are removed only when enough challenges remain to fill every slot. Example: 5
	// challenges, 2 prior and 3 slots gives 5-2 >= 3, so the 2 are dropped; with 4 challenges the
	// test fails and all of them stay eligible.
	if(possibleConfigs.Count-priorChallenges.Count >= randomChallengeConfigs.Length) {
	    possibleConfigs.RemoveAll(item=>{return priorChallenges.Contains(item);});
	}

	ShuffleBag<ChallengeConfig> bag = new ShuffleBag<ChallengeConfig>(possibleConfigs.Count);
        foreach(ChallengeConfig config in possibleConfigs) {
            bag.Add(config);
        }

        // if we need to fill the bag up with some Don't Cares, do so
        for(int i=0,n=randomChallengeConfigs.Length-bag.GetSize(); n>0 && i<n; ++i) {
            bag.Add(challenges[i]);
        }
        
        // now fill 
        ChallengeConfig[] result = new ChallengeConfig[randomChallengeConfigs.Length];
        for(int i=0; i<result.Length; ++i) {
            ChallengeConfig c = bag.Next();
            // Each slot gets a new object, so templates and challenges are left as they are;
            // maxCorrectStreak and maxIncorrectStreak are not copied and keep -1.
            result[i] = new ChallengeConfig();
            result[i].spawnInterval = randomChallengeConfigs[i].spawnInterval;
            result[i].candidateSpeed = randomChallengeConfigs[i].candidateSpeed;
            result[i].correctCandidatePercentage = randomChallengeConfigs[i].correctCandidatePercentage;
            result[i].hintAfter = randomChallengeConfigs[i].hintAfter;
            result[i].numSuccesses = randomChallengeConfigs[i].numSuccesses;
            result[i].secondaryMotionType = randomChallengeConfigs[i].secondaryMotionType;
            result[i].secondaryMotionMagnitude = randomChallengeConfigs[i].secondaryMotionMagnitude;
            result[i].secondaryMotionPeriodSeconds = randomChallengeConfigs[i].secondaryMotionPeriodSeconds;
            result[i].backgroundAudioSpeed = randomChallengeConfigs[i].backgroundAudioSpeed;
            result[i].challengeName = c.challengeName;
            result[i].challengeValue = c.challengeValue;
            result[i].auditoryClue = c.auditoryClue;
            result[i].challengeAsset = c.challengeAsset;
        }
        StringBuilder b = new StringBuilder();
        b.Append("Selected challenges ").Append(roundName).Append(". (");
        foreach(ChallengeConfig c in result) {
            b.Append(c.challengeName).Append(",");
        }
        b.Append(")");
        return result;
    }

    public int GetNumStars(int numMistakes) {
        // Thresholds are checked from three stars down, each an upper limit on mistakes. Example
        // with 0, 3 and 6: 0 mistakes gives 3 stars, 2 gives 2, 5 gives 1 and 7 gives 0.
        if(numMistakes<=threeStarThreshold) {
            return 3;
        }
        if(numMistakes<=twoStarThreshold) {
            return 2;
        }
        if(numMistakes<=oneStarThreshold) {
            return 1;
        }
        return 0;
    }

    private string ListToString(List<ChallengeConfig> l) {
	StringBuilder b = new StringBuilder();
	l.ForEach(item=>{ b.Append(item.challengeName+","); });
	return b.ToString();
    }
}
