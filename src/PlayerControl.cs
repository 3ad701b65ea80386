/*
 * Builds a player's visible model. Init clones the model prefab under this object, applies the
 * body skin, the apparel and a tinted tail, then writes the name label. A robot's SkinID, TailID
 * and ApparelID must be set before Init; the main player's are copied from the save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A player of the match: the main player wears the saved look, a robot the look PlayerManage gives it.
public class PlayerControl : MonoBehaviour
{
    public bool IsRobot;
    public int SkinID;
    public int TailID;
    public int ApparelID = -1;

    private GameObject model;
    private string curName = "";

    public string _CurName
    {
        get { return curName; }
        set
        {
            curName = value;
            // The label lives inside the model, so setting a name before Init has built one
            // throws.
            model.transform.Find("Character/LabelSign").GetComponent<Text>().text = value;
        }
    }

    public void Init(ModelData data, Color color)
    {
        if (!IsRobot)
        {
            GameCacheInfo info = GameAccountCahche.GetInstance().GameCacheInfo;
            SkinID = info.CurSkin;
            TailID = info.CurTailEffect;
            ApparelID = info.CurApparel;
        }
        if (model)
        {
            // Destroy takes effect at the end of the frame, so the old model briefly lingers
            // beside the new one.
            Destroy(model);
        }
        model = Instantiate(Resources.Load<GameObject>(data.Resouce), transform);
        model.name = "Character";
        Dictionary<int, SkinData> skins = GameCache.GetInstance().SkinData;
        model.transform.Find(ConstData.ModelSkin).GetComponent<SkinnedMeshRenderer>().material = Resources.Load<Material>(skins[SkinID].Resource);

        Transform apparel = model.transform.Find(ConstData.ApparelEffect);
        apparel.gameObject.SetActive(ApparelID != -1);
        if (ApparelID != -1)
        {
            // The mesh and the material are both loaded from the same resource path.
            apparel.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>(skins[ApparelID].Resource);
            apparel.GetComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>(skins[ApparelID].Resource);
        }

        // A new player has no tail until the shop grants the default one.
        if (skins.ContainsKey(TailID))
        {
            GameObject tail = new GameObject("Tail");
            tail.transform.SetParent(model.transform, false);
            // A copy of the material, so the tint changes only this tail and not the shared asset.
            Material material = new Material(Resources.Load<Material>(skins[TailID].Resource));
            material.color = color;
            tail.AddComponent<MeshRenderer>().sharedMaterial = material;
        }
        // Reapplies the stored name to the freshly built label.
        _CurName = curName;
    }
}
