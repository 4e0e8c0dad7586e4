using UnityEngine;

/// <summary>
/// Adds nothing to Sign; all behaviour comes from the base class.
/// </summary>
public class SmallSign : Sign {
}
