using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Unity saves this as an integer, so reordering members changes existing spawners.
    /// </summary>
    public enum TYPE
    {
        DEFAULT,
        ANCHOR,
        BUBBLE,
        PARACHUTE
    }
    public TYPE type = TYPE.BUBBLE;
}
