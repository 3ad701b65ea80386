/*
 * A component with no members; Host puts one on WatchVideoGift for StartUI.
 */
using UnityEngine;

public class WatchVideoUI : MonoBehaviour
{
}
