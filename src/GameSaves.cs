using System;

/*	Everything that is saved of the game, written and read as json by SaveController */
[Serializable]
public class GameSaves
{
    [Serializable]
    public class UpgradeLevel
    {
        public int level;
    }

    [Serializable]
    public class PlayerProperties
    {
        public UpgradeLevel currentSkin = new UpgradeLevel();
        // 1 marks a skin as owned; skin 0 is owned from the start
        public int[] skinOwned = { 1, 0, 0 };
        public UpgradeLevel specialWeaponLevel = new UpgradeLevel();
        public UpgradeLevel currentSpecialWeapon = new UpgradeLevel();
        public UpgradeLevel armorLevel = new UpgradeLevel();
    }

    // One entry per player
    public int[] level = { 0, 0, 0 };
    public int[] money = { 1000, 1000, 1000 };
    public PlayerProperties[] playerProperties = { new PlayerProperties(), new PlayerProperties(), new PlayerProperties() };

    // Experience needed for each level
    public int[] levelExperience = { 500, 1000, 2000, 4000, 8000 };

    public int currentPlayer = 2;
    public bool tutorialSeen;
    public bool tutorialMenu;

    public UpgradeLevel currentGunWeapon = new UpgradeLevel();
    public UpgradeLevel currentPrimaryWeapon = new UpgradeLevel();
    // Index of the child of the player's item container
    public int currentSecondaryWeapon;
}
