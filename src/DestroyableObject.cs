/*
 * Tracks hit points and raises onObjectDestroyed once, when damage brings hp to zero. Resurrect
 * restores the hp captured in Start and allows another death.
 */
using UnityEngine;

public class DestroyableObject : MonoBehaviour 
{
    public int hp = 1;
    public int xp = 1;
    private int totalHp;

    private bool destroyed;

    public delegate void SimpleDelegate(DestroyableObject obj, GameObject source);
    public event SimpleDelegate onObjectDestroyed;

    void Start()
    {
        destroyed = false;
        totalHp = hp;
        destroyed = false;
    }

    public void Resurrect()
    {
        hp = totalHp;
        destroyed = false;
    }

    public void ApplyDamage(int amount, GameObject source)
    {
        if(destroyed)
        {
            return;
        }

        hp -= amount;
        // Overkill clamps to zero: hp 1 hit for 3 becomes 0, not -2, and triggers Die.
        if(hp < 0) hp = 0;
        if(hp == 0) Die(source);
    }

    void Die(GameObject source)
    {
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        if (onObjectDestroyed != null)
        {
            onObjectDestroyed(this, source);
        }
    }
}
