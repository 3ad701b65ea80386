using UnityEngine;
using UnityEngine.UI;

// On Prefab/UI_Setting: its close button closes it.
public class SettingUI : MonoBehaviour
{
    void Awake()
    {
        transform.Find("BackMask/CloseButton").GetComponent<Button>().onClick.AddListener(() => Destroy(gameObject));
    }
}
