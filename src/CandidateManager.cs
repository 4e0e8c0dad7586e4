using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the candidate prefabs under Resources/Candidates, loaded on first use. A candidate is known
/// by its prefab's name.
/// </summary>
public class CandidateManager
{
    private static CandidateManager instance;
    private List<Candidate> candidates = new List<Candidate>();

    private CandidateManager()
    {
        foreach (Object o in Resources.LoadAll("Candidates", typeof(GameObject)))
        {
            Candidate candidate = ((GameObject)o).GetComponent<Candidate>();
            if (candidate != null)
                candidates.Add(candidate);
        }
    }

    public static CandidateManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CandidateManager();
            return instance;
        }
    }

    public List<Candidate> GetCandidates()
    {
        return candidates;
    }

    /// <summary>
    /// Returns null when no candidate has that name.
    /// </summary>
    public Candidate FindByName(string name)
    {
        return candidates.Find(c => c.gameObject.name == name);
    }

    /// <summary>
    /// Picks among the candidates not named in namesOwned; once all are owned, among all of them.
    /// </summary>
    public Candidate GetRandomCandidate(List<string> namesOwned)
    {
        List<Candidate> pool = candidates.FindAll(c => !namesOwned.Contains(c.gameObject.name));
        if (pool.Count == 0)
            pool = candidates;
        return pool[Random.Range(0, pool.Count)];
    }
}
