using UnityEngine;

/// <summary>
/// Keeps the living thing the player clicked last.
/// </summary>
public class Controller : MonoBehaviour
{
    public Alive target;

    public static Controller Instance { get; private set; }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void SetTarget(Alive target)
    {
        this.target = target;
    }
}
