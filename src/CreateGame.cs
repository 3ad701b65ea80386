/*
 * Places players for a match through PlayerManage and loads the current map. GameMode is a shared
 * setting that the mode dialog writes.
 */
using UnityEngine;

// Sets up a match: its map, the robots and where the players start.
public class CreateGame
{
    public static ConstData.GameMode GameMode = ConstData.GameMode.Normal;
    public static CreateGame Instance = new CreateGame();

    private static readonly string[] RobotNames = { "Ace", "Bolt", "Nova" };

    public void CreateOtherPlayer()
    {
        for (int i = 0; i < RobotNames.Length; i++)
        {
            // Each call adds three more robots at start indices 1 to 3, since CreateRobot appends
            // to OtherPlayer.
            PlayerManage.Instance.CreateRobot(RobotNames[i]).transform.localPosition = StartPos(i + 1);
        }
    }

    public void ShowOrHideAllPlayer(bool isShow)
    {
        // Reading MainPlayer creates the main player if it does not exist yet.
        PlayerManage.Instance.MainPlayer.gameObject.SetActive(isShow);
        foreach (PlayerControl robot in PlayerManage.Instance.OtherPlayer)
        {
            robot.gameObject.SetActive(isShow);
        }
    }

    public void ShowMap()
    {
        // CurMapId must be a key of the MapData table, or the lookup throws.
        MapData map = GameCache.GetInstance().MapData[GameAccountCahche.GetInstance().GameCacheInfo.CurMapId];
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(map.Resource));
        obj.name = "Map";
    }

    public void SetPos()
    {
        PlayerManage.Instance.MainPlayer.transform.localPosition = StartPos(0);
        for (int i = 0; i < PlayerManage.Instance.OtherPlayer.Count; i++)
        {
            PlayerManage.Instance.OtherPlayer[i].transform.localPosition = StartPos(i + 1);
        }
    }

    // The main player (0) and the robots start at the corners of a 40 x 40 square.
    private Vector3 StartPos(int index)
    {
        // Index 0 gives (-20, 0, -20), 1 gives (20, 0, -20), 2 gives (-20, 0, 20) and 3 gives (20,
        // 0, 20). Index 4 would start a new row at z = 60.
        return new Vector3((index % 2) * 40 - 20, 0, (index / 2) * 40 - 20);
    }
}
