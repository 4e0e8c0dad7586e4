using System;
using UnityEngine;

/**
 * A round whose challenges are randomly selected from the pool of challenges.
 */
[Serializable]
public class RandomizedRoundConfig : RoundConfig {

}
