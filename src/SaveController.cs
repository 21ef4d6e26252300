/*
 * Stores objects as JSON files under Application.persistentDataPath joined with a folder and a
 * file name. LoadData returns a new T when no file exists; SaveData creates the folder before
 * writing, and ClearAllData deletes the whole Saves folder.
 */
using System.IO;
using UnityEngine;

/*	Writes and reads the saves as json files under Application.persistentDataPath */
public class SaveController
{
    public static string gamePropertiesFilename = "gameProperties.json";
    public static string gameSavePath = "Saves";

    public T LoadData<T>(string fileName, string path) where T : new()
    {
        string file = Path.Combine(Application.persistentDataPath, path, fileName);

        // Without a save file the game starts fresh
        if (!File.Exists(file))
        {
            return new T();
        }
        return JsonUtility.FromJson<T>(File.ReadAllText(file));
    }

    public void SaveData(object data, string fileName, string path)
    {
        string folder = Path.Combine(Application.persistentDataPath, path);
        // CreateDirectory does nothing when the folder already exists, so repeated saves work.
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, fileName), JsonUtility.ToJson(data));
    }

    public void ClearAllData()
    {
        string folder = Path.Combine(Application.persistentDataPath, gameSavePath);
        if (Directory.Exists(folder))
        {
            // The recursive flag removes the folder together with every file in it.
            Directory.Delete(folder, true);
        }
    }
}
