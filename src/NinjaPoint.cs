/*
 * Each frame, moves this object to 0.55 units above the current hero while the hero's GameObject
 * exists; the first instance becomes Instance.
 */
using UnityEngine;

public class NinjaPoint : MonoBehaviour
{
    public static NinjaPoint Instance { get; private set; }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }
    // Update is called once per frame
    private void Update()
    {
        if (Hero.CurrentHero.gameObject)
        {
            transform.position = Hero.CurrentHero.transform.position + new Vector3(0, 0.55f, 0);
        }
    }
}
