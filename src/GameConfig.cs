using System;
using UnityEngine;

/*	Prices of the game, one entry per player */
public class GameConfig : MonoBehaviour
{
    [Serializable]
    public class DeffensiveProperties
    {
        // Price of each level; level 0 is free
        public int[] upgradePrice = { 0, 100, 200, 400, 800 };
    }

    [Serializable]
    public class PlayerConfig
    {
        public DeffensiveProperties deffensiveProperties = new DeffensiveProperties();
        public int[] skinPrice = { 0, 300, 600 };
    }

    public PlayerConfig[] playerProperties = { new PlayerConfig(), new PlayerConfig(), new PlayerConfig() };
}
