/*
 * Shared constants: resource paths, the skin, unlock and game mode enums, and a hex-to-colour
 * parser.
 */
using System;
using UnityEngine;

public class ConstData
{
    public static bool IsUseSDK = true;

    // Paths inside a model layout, from its root.
    public const string ModelSkin = "Character/Body";
    public const string ApparelEffect = "Character/Apparel";
    // The shop tile's layout.
    public const string SkinPrefab = "Prefab/SkinItem";

    public enum SkinType
    {
        /// <summary>
        /// These numbers are compared with SkinData.Type; PlayerManage picks skins of type 1 and
        /// tails of type 2.
        /// </summary>
        ModelSkin = 1,
        Tail = 2,
        Mouth = 3,
        Apparel = 4
    }

    public enum UnlockType
    {
        LookAdvertising = 1,
        Achievement = 2,
        Buy = 3,
        Gold = 4,
        DefaultUse = 5,
        Grad = 6,
        Timer = 7,
        NoAds = 8,
        KillCount = 9,
        GrossPts = 10,
        WinCount = 11
    }

    public enum GameMode
    {
        Solo,
        Normal,
        Chicken
    }

    // "RRGGBBAA" to a Color.
    public static Color HexToColor(string hex)
    {
        float[] c = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // Each pair of hex digits becomes a channel from 0 to 1: "FF000080" gives red 1, green
            // 0, blue 0 and alpha 128/255, about 0.5. A string shorter than eight characters makes
            // Substring throw.
            c[i] = Convert.ToInt32(hex.Substring(i * 2, 2), 16) / 255f;
        }
        return new Color(c[0], c[1], c[2], c[3]);
    }
}
