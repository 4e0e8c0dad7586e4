/*
 * Declares an UnderSeaCandidate subtype that adds no members or behavior.
 */
using UnityEngine;

public class BubbleCandidate : UnderSeaCandidate {

}
