/*
 * Holds one challenge's content and tuning as serialized inspector data.
 * RoundConfig.SelectRandomChallenges builds new instances by copying content from a drawn
 * challenge and tuning from a template, so any field it doesn't copy keeps the initializer shown
 * here.
 */
using System;
using UnityEngine;

[Serializable]
public class ChallengeConfig {
    public UnderSeaCandidate.SecondaryMotionType secondaryMotionType;
    public string challengeName;
    public string challengeValue;
    public GameObject challengeAsset;
    public AudioClip auditoryClue;
    public float spawnInterval = -1;
    public float candidateSpeed = -1;
    public int correctCandidatePercentage = -1;
    public int hintAfter = -1;
    public int maxCorrectStreak = -1;
    public int maxIncorrectStreak = -1;
    public float secondaryMotionMagnitude = 1;
    public float secondaryMotionPeriodSeconds = 2;
    public float backgroundAudioSpeed = 1;
    public int numSuccesses = 3;
}
