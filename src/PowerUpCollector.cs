using UnityEngine;

/// <summary>
/// Holds the power points that the player collects. BounceAI adds one for each block that a blast hits.
/// </summary>
public class PowerUpCollector : MonoBehaviour
{
    public static int powerPoint;
}
