/*
 * Keeps every player under one lazily created PlayerManage object. MainPlayer is built on first
 * read with the saved model and a white tail, and each CreateRobot call adds a robot with a random
 * look to OtherPlayer. Players are created inactive and stay hidden until CreateGame shows them.
 * SetRandomLook picks a robot's look from the GameCache tables each time it runs and rebuilds the
 * robot's model.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Holds the main player and the robots of the scene; players start hidden until the match shows them.
public class PlayerManage : MonoBehaviour
{
    private static PlayerManage instance;

    public static PlayerManage Instance
    {
        get { return GetInstance(); }
    }

    public static PlayerManage GetInstance()
    {
        if (instance == null)
        {
            // After a scene load destroys the old object, Unity's null check succeeds again and a
            // new, empty manager is made.
            instance = new GameObject("PlayerManage").AddComponent<PlayerManage>();
        }
        return instance;
    }

    public List<PlayerControl> OtherPlayer = new List<PlayerControl>();
    private PlayerControl mainPlayer;

    public PlayerControl MainPlayer
    {
        get
        {
            if (mainPlayer == null)
            {
                mainPlayer = CreatePlayer("MainPlayer");
                mainPlayer.Init(GameCache.GetInstance().ModelData[GameAccountCahche.GetInstance().GameCacheInfo.CurModelID], Color.white);
            }
            return mainPlayer;
        }
    }

    private PlayerControl CreatePlayer(string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(transform, false);
        // Deactivated before PlayerControl is added, so players stay hidden until shown.
        obj.SetActive(false);
        return obj.AddComponent<PlayerControl>();
    }

    // A robot has a random look and a temporary name label, TempName.
    public PlayerControl CreateRobot(string name)
    {
        PlayerControl robot = CreatePlayer(name);
        robot.IsRobot = true;
        // The look is set before the name, because the name setter writes into the model that Init
        // builds.
        SetRandomLook(robot);
        robot._CurName = name;
        Text label = new GameObject("TempName").AddComponent<Text>();
        label.transform.SetParent(robot.transform, false);
        label.text = name;
        OtherPlayer.Add(robot);
        return robot;
    }

    public void ResetOtherPlayerSkin()
    {
        foreach (PlayerControl robot in OtherPlayer)
        {
            SetRandomLook(robot);
        }
    }

    public void DestoryRoboatTempNameUI()
    {
        foreach (PlayerControl robot in OtherPlayer)
        {
            Transform label = robot.transform.Find("TempName");
            if (label)
            {
                Destroy(label.gameObject);
            }
        }
    }

    // A random model, one of its skins, a random tail and a random colour.
    private void SetRandomLook(PlayerControl robot)
    {
        List<ModelData> models = new List<ModelData>(GameCache.GetInstance().ModelData.Values);
        ModelData model = models[Random.Range(0, models.Count)];
        List<int> skins = new List<int>();
        List<int> tails = new List<int>();
        foreach (SkinData skin in GameCache.GetInstance().SkinData.Values)
        {
            // A body skin counts only for the chosen model, while tails from any model qualify; a
            // body skin of another model goes into neither list.
            if (skin.Type == (int)ConstData.SkinType.ModelSkin && skin.Model == model.id)
            {
                skins.Add(skin.id);
            }
            else if (skin.Type == (int)ConstData.SkinType.Tail)
            {
                tails.Add(skin.id);
            }
        }
        // The tables need at least one skin for the chosen model and at least one tail, or
        // indexing an empty list throws. The int overload of Random.Range excludes its maximum.
        robot.SkinID = skins[Random.Range(0, skins.Count)];
        robot.TailID = tails[Random.Range(0, tails.Count)];
        robot.Init(model, new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f));
    }
}
