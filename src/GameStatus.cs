/*	Holds the loaded saves of the game while it runs */
public class GameStatus
{
    public GameSaves gameSaves;

    public void LoadGameStatus(GameSaves _gameSaves)
    {
        gameSaves = _gameSaves;
    }

    public void SaveGameStatus()
    {
        GameController.current.GetSaveController().SaveData(gameSaves, SaveController.gamePropertiesFilename, SaveController.gameSavePath);
    }
}
