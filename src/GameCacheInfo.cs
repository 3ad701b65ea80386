/*
 * The save state that GameAccountCahche writes as JSON: owned items, the current look, grade,
 * name, flags, win and kill counts, and the running gift. Other scripts change these fields in
 * place, and the changes persist only through Save.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameCacheInfo
{
    [Serializable]
    public class TimeUnlockEffect
    {
        public int id;
        /// <summary>
        /// The number of ads still to watch; CheckNewUnlockEffect moves the entry on once this
        /// reaches 0 or less.
        /// </summary>
        public int needWatchAdsCount;
    }

    [Serializable]
    public class GiftInfo
    {
        public enum UnLockType
        {
            CountDown = 1
        }

        public UnLockType Type;
        public int GrifID;
        public int SkinID;
        public int OldSkinID;
        public DateTime FinishTime;
        public double LastNum;

        public void Init(SpecialAwardsData data)
        {
            GrifID = data.id;
            Type = (UnLockType)data.Type;
            SkinID = data.SkinID;
            LastNum = data.Seconds;
            // The end time is fixed in UTC. ActivityUI recomputes LastNum from it each frame, so
            // the LastNum set here is only the starting value.
            FinishTime = DateTime.UtcNow.AddSeconds(data.Seconds);
        }
    }

    public List<int> SkinList = new List<int>();
    public List<int> TailEffectList = new List<int>();
    public List<int> ApparelList = new List<int>();
    public List<int> UnLockGiftList = new List<int>();
    public List<TimeUnlockEffect> TimeUnlockEffectList = new List<TimeUnlockEffect>();

    // Skin 1 on model 1 is the default skin in Data/SkinData; tail 0 is none yet, which makes the shop grant the defaults.
    public int CurSkin = 1;
    public int CurModelID = 1;
    public int CurTailEffect = 0;
    /// <summary>
    /// -1 means no apparel, and PlayerControl hides the apparel object for it.
    /// </summary>
    public int CurApparel = -1;
    public int CurGrading = 1;
    public int CurGradingExp;
    public int CurMapId;
    public string Name = "Player";
    public bool IsShowADS = true;
    public bool IsShowTips;
    public bool IsFindGift = true;
    public bool IsShowModeNew;
    public bool isRandomSkin;
    public bool isRandomTail;
    public bool isWin;
    public int winCount;
    public int killPlayerCount;
    public int grossPts;
    public GiftInfo CurGiftInfo;

    public bool IsHaveTimeUnlockEffect(int id)
    {
        return GetTimeUnlockEffectInfo(id) != null;
    }

    public TimeUnlockEffect GetTimeUnlockEffectInfo(int id)
    {
        // Returns the first entry with this id, or null when there is none.
        foreach (TimeUnlockEffect effect in TimeUnlockEffectList)
        {
            if (effect.id == id)
            {
                return effect;
            }
        }
        return null;
    }

    // Items whose ads are all watched leave the list and wait in UnLockGiftList for the shop to grant them.
    public void CheckNewUnlockEffect()
    {
        for (int i = 0; i < TimeUnlockEffectList.Count; i++)
        {
            if (TimeUnlockEffectList[i].needWatchAdsCount <= 0)
            {
                UnLockGiftList.Add(TimeUnlockEffectList[i].id);
                TimeUnlockEffectList.RemoveAt(i);
                // Stepping back keeps the next entry, which has moved into slot i, from being
                // skipped: counts [0, 2, 0] release the first and third entries.
                i--;
            }
        }
    }
}
