/*
 * Sorts candidates into a correct bag (their metadata tags contain the challenge string) and an
 * incorrect bag, then serves them through Next. Next rolls for a correct or incorrect pick against
 * a percentage and forces a switch when a streak reaches its limit. It avoids repeating the last
 * correct pick and the most recent incorrect ones. Next also counts down toward a bonus, and
 * IsBonusTime reports and resets that countdown when it reaches zero, so it is checked after each
 * Next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CandidateSelector
{

    private ShuffleBag<Candidate> correctAnswers;
    private ShuffleBag<Candidate> incorrectAnswers;
    private int correctAnswerPercentage;
    private Queue<Candidate> lastNIncorrectAnswers; 
    private Candidate lastCorrectAnswer;
    private int streakCount;
    private bool streakType = true;
    private int maxCorrectStreak;
    private int maxIncorrectStreak;
    private int numTilBonusCoin;
    private int bonusCoinMin = 10;
    private int bonusCoinMax = 20;

    public CandidateSelector(string challenge, List<Candidate> allCandidates, int correctAnswerPercentage, int maxCorrectStreak = 3, int maxIncorrectStreak = 8)
    {
        numTilBonusCoin = UnityEngine.Random.Range(bonusCoinMin, bonusCoinMax);
        this.correctAnswerPercentage = correctAnswerPercentage;
        this.maxCorrectStreak = maxCorrectStreak;
        this.maxIncorrectStreak = maxIncorrectStreak;
        lastNIncorrectAnswers = new Queue<Candidate>(10);
        correctAnswers = new ShuffleBag<Candidate>(allCandidates.Count);
        incorrectAnswers = new ShuffleBag<Candidate>(allCandidates.Count);
        numTilBonusCoin = UnityEngine.Random.Range(bonusCoinMin, bonusCoinMax);


        foreach (Candidate c in allCandidates)
        {
            // Each candidate needs a CandidateMetadata component; tags must match the challenge
            // exactly.
            string[] ctags = c.gameObject.GetComponent<CandidateMetadata>().tags;
            bool correct = false;
            foreach (string tag in ctags)
            {
                if (tag.Equals(challenge))
                {
                    correct = true;
                    break;
                }
            }

            if (correct)
            {
                correctAnswers.Add(c);
            }
            else
            {
                incorrectAnswers.Add(c);
            }
        }
    }

    /**
     * Number before it's time for bonus coin with sparkles
     */
    public bool IsBonusTime ()
    {
        if (numTilBonusCoin == 0) {
            // Each bonus widens and raises the window: 10..19, then 20..29, then 30..49, since the
            // integer Range excludes its upper end.
            bonusCoinMax = bonusCoinMax + bonusCoinMin;
            bonusCoinMin = bonusCoinMax - bonusCoinMin;
            numTilBonusCoin = UnityEngine.Random.Range(bonusCoinMin, bonusCoinMax);
            return true;
        }
        return false;
    }

    public Candidate Next()
    {
        Candidate next = null;

        numTilBonusCoin--;

        // decide whether next one is the correct answer or not
        bool correct;

        // The streak starts as a correct streak of zero, so the first pick is never forced.
        if (streakType && streakCount >= maxCorrectStreak) {
            correct = false; // force a change
        } else if (!streakType && streakCount >= maxIncorrectStreak) {
            correct = true; // force a change
        } else {
            // The roll is 1..99, so a percentage of 0 never picks correct and 99 or more always
            // does.
            correct = UnityEngine.Random.Range(1, 100) <= correctAnswerPercentage;
        }

        // A changed kind starts a new streak of one; the same kind extends it.
        if (correct != streakType)
        {
            streakCount = 1;
            streakType = correct;
        }
        else
        {
            streakCount++;
        }

        if (correct)
        {
            // we want a new correct answer to always be different than the last correct one
            while (next == null)
            {
                next = correctAnswers.Next();
                // A repeat is allowed only when there is a single correct candidate, otherwise the
                // loop would never end.
                if (lastCorrectAnswer == next && correctAnswers.GetSize() > 1)
                {
                    next = null;
                }
            }
            lastCorrectAnswer = next;
        }
        else
        {
            // we want the incorrect answer to never be in the last n incorrect answers
            while (next == null)
            {
                next = incorrectAnswers.Next();
                if (lastNIncorrectAnswers.Contains(next))
                {
                    next = null; // skip this one
                }
            }

            // roll the answer in to the last n answers pool then remove the oldest
            lastNIncorrectAnswers.Enqueue(next);
            // The window keeps at most one fewer than the incorrect count, capped at 6, so an
            // eligible answer always remains; with 4 incorrect candidates the last 3 are blocked.
            if (lastNIncorrectAnswers.Count > Mathf.Min(incorrectAnswers.GetSize() - 1, 6))
            {
                lastNIncorrectAnswers.Dequeue();
            }
        }
        return next;
    }
}
