using UnityEngine;

/*	An enemy of the waves; the boss's life fills the wave bar */
public class Enemy : MonoBehaviour
{
    public float initialLife = 100;
    public float enemyLife = 100;
}
