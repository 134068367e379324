using UnityEngine;

/// <summary>
/// Marker on the enemy highlight canvas that PlayerMovementManager moves and shows.
/// </summary>
public class HighLighter : MonoBehaviour
{
}
