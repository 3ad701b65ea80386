/*
 * Holds the save as a lazily built singleton: the first GetInstance reads the file if it exists,
 * and otherwise starts from GameCacheInfo's defaults. Changes stay in memory until Save rewrites
 * the whole file.
 */
using System.IO;
using UnityEngine;

// The player's save: GameCacheInfo as JSON in the persistent data folder.
public class GameAccountCahche
{
    private static GameAccountCahche instance;

    public GameCacheInfo GameCacheInfo;

    public static GameAccountCahche GetInstance()
    {
        if (instance == null)
        {
            instance = new GameAccountCahche();
            if (File.Exists(SavePath()))
            {
                instance.GameCacheInfo = JsonUtility.FromJson<GameCacheInfo>(File.ReadAllText(SavePath()));
            }
            else
            {
                instance.GameCacheInfo = new GameCacheInfo();
            }
        }
        return instance;
    }

    private static string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "GameCacheInfo.json");
    }

    public void Save()
    {
        // Overwrites the file each time; nothing reaches disk without this call.
        File.WriteAllText(SavePath(), JsonUtility.ToJson(GameCacheInfo));
    }
}
