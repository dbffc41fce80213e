using UnityEngine;

/// <summary>
/// A wall that kunai and the sword wear down; it crumbles when its health runs out.
/// </summary>
public class WallBreak : MonoBehaviour
{
    public int Health = 3;

    public void ApplyDamage(int damage)
    {
        Health -= damage;
        Music.Instance.WallBrokenSound();
        if (Health <= 0)
        {
            Music.Instance.WallCrashSound();
            Destroy(gameObject);
        }
    }
}
