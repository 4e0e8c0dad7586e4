/*
 * Declares an UnderSea state handler that inherits MatchingApplicationStateHandler unchanged.
 */
using UnityEngine;

public class UnderSeaApplicationStateHandler : MatchingApplicationStateHandler {}
