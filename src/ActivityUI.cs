/*
 * Each frame writes the current gift's remaining time into the first Text on or under this object.
 * Init finds that Text and fills it at once; before Init, or with no gift, nothing is written.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The start screen's time gift: the time left of the current gift as hh:mm:ss.
public class ActivityUI : MonoBehaviour
{
    private Text timeText;

    public void Init()
    {
        timeText = GetComponentInChildren<Text>();
        Update();
    }

    void Update()
    {
        GameCacheInfo.GiftInfo gift = GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo;
        if (timeText == null || gift == null)
        {
            return;
        }
        gift.LastNum = Math.Max(0, (gift.FinishTime - DateTime.UtcNow).TotalSeconds);
        // Only whole seconds are shown, so 3725.9 left shows 01:02:05. Hours are not wrapped, so
        // 90000 shows 25:00:00.
        TimeSpan left = TimeSpan.FromSeconds(Math.Floor(gift.LastNum));
        timeText.text = ((int)left.TotalHours).ToString("00") + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
    }
}
