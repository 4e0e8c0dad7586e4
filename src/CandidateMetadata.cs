using UnityEngine;

/**
 * Shared by Atoms & Shapes.
 * 
 * Provides metadata about an object for rendering in UnderSeaCandidates.
 * 
 * Attach to an Atom or Shape prefab.
 */
public class CandidateMetadata : MonoBehaviour {
    /// <summary>
    /// Name shown for this candidate. Alternative names and tags are extra labels.
    /// </summary>
    public string displayName;
    public string[] tags;
    public string[] alternativeDisplayNames;
    public CharacterAsset asset;
}
