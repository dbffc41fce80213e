using UnityEngine;

/// <summary>
/// Marks a living thing that the player can target.
/// </summary>
public class Alive : MonoBehaviour
{
}
