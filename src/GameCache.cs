/*
 * Loads the static data tables once and keeps them for the whole run. GetInstance creates a
 * GameCache object that survives scene loads, and adding the component runs Awake at once, so
 * every table is filled before GetInstance returns. Each table maps a row's id to an object of one
 * of the GameData row classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class GameCache : MonoBehaviour
{
    private static GameCache instance;

    public static GameCache GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("GameCache");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<GameCache>();
        }
        return instance;
    }

    public Dictionary<int, SkinData> SkinData;
    public Dictionary<int, ModelData> ModelData;
    public Dictionary<int, GradeData> GradeData;
    public Dictionary<int, TipsData> TipsData;
    public Dictionary<int, MapData> MapData;
    public Dictionary<int, SpecialAwardsData> SpecialAwardsData;

    public Dictionary<int, string> PayCode = new Dictionary<int, string>();
    public List<string> ReStroeProjectList = new List<string>();
    public Dictionary<int, int> UseMapNum = new Dictionary<int, int>();
    public bool IntoGame;
    public bool IsDoubleReward;
    public int Reward;
    public bool isAppleRestoreSuccess;

    void Awake()
    {
        SkinData = LoadTable<SkinData>("SkinData");
        ModelData = LoadTable<ModelData>("ModelData");
        GradeData = LoadTable<GradeData>("GradeData");
        TipsData = LoadTable<TipsData>("TipsData");
        MapData = LoadTable<MapData>("MapData");
        SpecialAwardsData = LoadTable<SpecialAwardsData>("SpecialAwardsData");
    }

    // Resources/Data/<name>.txt: tab-separated, a header row of field names, one row an entry, keyed by id.
    private static Dictionary<int, T> LoadTable<T>(string name) where T : new()
    {
        Dictionary<int, T> table = new Dictionary<int, T>();
        // Carriage returns are dropped so files with Windows line endings split the same way.
        string[] lines = Resources.Load<TextAsset>("Data/" + name).text.Replace("\r", "").Split('\n');
        string[] head = lines[0].Split('\t');
        FieldInfo[] fields = new FieldInfo[head.Length];
        for (int j = 0; j < head.Length; j++)
        {
            // Each header must name a public field of T exactly; otherwise its slot is null and
            // the first row throws.
            fields[j] = typeof(T).GetField(head[j]);
        }
        for (int i = 1; i < lines.Length; i++)
        {
            // Blank lines, such as the one after a trailing newline, are skipped.
            if (lines[i] == "")
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            T row = new T();
            for (int j = 0; j < head.Length; j++)
            {
                // Cells are converted to the field's type with the invariant culture, so "1.5" is
                // 1.5 in every locale. A row with fewer cells than the header throws.
                fields[j].SetValue(row, Convert.ChangeType(cells[j], fields[j].FieldType, CultureInfo.InvariantCulture));
            }
            // The row's int id field is the key, and a repeated id makes Add throw.
            table.Add((int)typeof(T).GetField("id").GetValue(row), row);
        }
        return table;
    }
}
