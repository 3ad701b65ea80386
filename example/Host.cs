/*
 * Drives the start screen from text commands. Start builds the UI hierarchy that StartUI expects,
 * hooks a rebuild onto every scene load and runs a first frame. Run parses one command, acts on
 * the scene through Find, then advances the engine with EngineHost.RunFrame, so a command's
 * effects appear in the next Show. Show walks every root in EngineHost.Roots depth-first and
 * prints each active object with its rotation, text, image, material, button and input state. Find
 * and Show share one addressing scheme: names joined by '/', or #N for the N-th child, which is
 * the index Show prints.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: builds the scene the scripts expect, runs frames and delivers typed taps.
public static class Host
{
    public static void Start()
    {
        // Set first, so anything read during the first build and frame already sees Android.
        Application.platform = RuntimePlatform.Android;
        // Each later scene load gets its own fresh start screen; the direct call below builds the
        // scene that is open now.
        SceneManager.sceneLoaded += (scene, mode) => BuildScene();
        BuildScene();
        EngineHost.RunFrame();
    }

    // The start screen as the scene holds it: StartUI's fields are wired before it wakes.
    public static void BuildScene()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        // The tag is what lets Camera.main find this camera.
        mainCamera.tag = "MainCamera";
        GameObject uiRoot = new GameObject("UIRoot");
        Make(uiRoot, "Camera", typeof(Camera));
        GameObject canvas = Make(uiRoot, "Canvas");
        GameObject root = Make(canvas, "UI_StartUI");
        // The root stays inactive until the end, so every component added under it, StartUI
        // included, gets Awake only when the root is switched on.
        root.SetActive(false);
        GameObject other = Make(root, "Other");
        GameObject start = Make(other, "Start");
        GameObject hide = Make(other, "HideObj");
        GameObject skinButton = Make(other, "SkinButton", typeof(Image), typeof(Button));
        GameObject modeButton = Make(other, "ModeButton", typeof(Image), typeof(Button));
        Make(Make(skinButton, "Video"), "Video", typeof(Image), typeof(Animation));
        GameObject timeGift = Make(other, "TimeGift", typeof(ActivityUI));
        Make(timeGift, "Time", typeof(Text));
        // TimeGift starts hidden, so its ActivityUI neither wakes nor updates until something
        // activates it.
        timeGift.SetActive(false);
        GameObject rotArea = Make(other, "RotArea", typeof(BoxCollider));
        rotArea.layer = 5;
        // The collider is 600 by 600 units and 1 deep, centred on RotArea, whose position the drag
        // command uses as the mouse position.
        rotArea.GetComponent<BoxCollider>().size = new Vector3(600, 600, 1);

        StartUI ui = root.AddComponent<StartUI>();
        ui._GradeName = Make(other, "GradeName", typeof(Text)).GetComponent<Text>();
        ui._GradeImage = Make(other, "GradeImage", typeof(Image)).GetComponent<Image>();
        ui._GradeExp = Make(other, "GradeExp", typeof(Image)).GetComponent<Image>();
        ui.ExpValue = Make(other, "ExpValue", typeof(Text)).GetComponent<Text>();
        ui._PlayerName = Make(other, "PlayerName", typeof(InputField)).GetComponent<InputField>();
        ui._StartNormalBtn = Make(start, "NormalButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._StartSoloBtn = Make(start, "SoloButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._StartChickenBtn = Make(start, "ChickenButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._ADSBtn = Make(hide, "ADSButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._SettingBtn = Make(hide, "SettingButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._SkinBtn = skinButton.GetComponent<Button>();
        ui._GameModeBtn = modeButton.GetComponent<Button>();
        // Both New badges start hidden under their buttons.
        ui.skinNewText = Make(skinButton, "New", typeof(Image));
        ui.skinNewText.SetActive(false);
        ui.modeNewObj = Make(modeButton, "New", typeof(Image));
        ui.modeNewObj.SetActive(false);
        ui.HideOjb = hide;
        ui.TimeGift = timeGift;
        ui.RotArea = rotArea;
        ui.WatchVideoGift = Make(root, "WatchVideoGift", typeof(WatchVideoUI)).GetComponent<WatchVideoUI>();
        // Switching the root on runs Awake on StartUI, WatchVideoUI and the other active
        // components beneath it, now that every field is wired.
        root.SetActive(true);
    }

    static GameObject Make(GameObject parent, string name, params Type[] components)
    {
        GameObject obj = new GameObject(name);
        // With worldPositionStays false, the new object keeps default local position, rotation and
        // scale under its parent.
        obj.transform.SetParent(parent.transform, false);
        // Components are added in the order passed, so Image goes on before Button.
        foreach (Type type in components)
        {
            obj.AddComponent(type);
        }
        return obj;
    }

    // Runs one command, then a frame; returns what it prints, or null for quit.
    public static string Run(string line)
    {
        // At most two parts: the command word, and everything after the first space. For example,
        // "type A/B hello" gives "type" and "A/B hello".
        string[] words = line.Trim().Split(new char[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1] : "";
        string output = "";
        switch (words[0])
        {
            case "show":
                output = Show();
                break;
            case "click":
                GameObject target = Find(rest);
                // Every click handler on the object gets its own fresh, empty event, and an object
                // with none does nothing. Find throws for a missing path, and Run lets that
                // exception reach its caller.
                foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
                {
                    handler.OnPointerClick(new PointerEventData());
                }
                break;
            case "type":
                // The last space separates path from text: "type UIRoot/X/PlayerName Bob" writes
                // "Bob". With no space, the whole rest is the path and the field is emptied.
                int space = rest.LastIndexOf(' ');
                Find(space < 0 ? rest : rest.Substring(0, space)).GetComponent<InputField>().text = space < 0 ? "" : rest.Substring(space + 1);
                break;
            case "drag":
                // The pointer is placed on RotArea and the button is held for exactly one frame,
                // with Mouse X carrying the parsed amount. Both are released afterwards, and the
                // early return skips the usual trailing frame.
                Input.mousePosition = GameObject.Find("UIRoot/Canvas/UI_StartUI/Other/RotArea").transform.position;
                Input.SetMouseButton(0, true);
                Input.SetAxis("Mouse X", float.Parse(rest));
                EngineHost.RunFrame();
                Input.SetMouseButton(0, false);
                Input.SetAxis("Mouse X", 0);
                return output;
            case "frames":
                // Runs N-1 frames here plus the trailing one: "frames 3" gives three frames, and
                // "frames 0" or "frames 1" still gives one.
                for (int i = 1; i < int.Parse(rest); i++)
                {
                    EngineHost.RunFrame();
                }
                break;
            case "quit":
                // Null is what tells Program to stop reading input.
                return null;
            // A blank line just runs a frame.
            case "":
                break;
            default:
                // An unknown word prints a message and runs no frame.
                return "unknown command: " + words[0] + "\n";
        }
        EngineHost.RunFrame();
        return output;
    }

    // A path from a root object; a segment #N is the N-th child.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        Transform current = null;
        // The first root whose name matches the first segment wins; a later root with the same
        // name is never reached.
        foreach (GameObject root in EngineHost.Roots)
        {
            if (root.name == parts[0])
            {
                current = root.transform;
                break;
            }
        }
        for (int i = 1; i < parts.Length && current != null; i++)
        {
            // A #N segment uses GetChild, which throws when N is out of range. A name uses
            // Transform.Find, which yields null and ends the loop. Example: "UIRoot/Canvas/#0" is
            // Canvas's first child, UI_StartUI.
            current = parts[i].StartsWith("#") ? current.GetChild(int.Parse(parts[i].Substring(1))) : current.Find(parts[i]);
        }
        if (current == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        return current.gameObject;
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in EngineHost.Roots)
        {
            Show(root.transform, 0, -1, sb);
        }
        return sb.ToString();
    }

    static void Show(Transform tr, int depth, int index, StringBuilder sb)
    {
        // An inactive object is left out together with its whole subtree.
        if (!tr.gameObject.activeSelf)
        {
            return;
        }
        // Two spaces per depth, then "#index " for every line except roots, which pass -1. A first
        // child at depth 3 prints six spaces, then "#0 Name".
        sb.Append(' ', depth * 2).Append(index < 0 ? "" : "#" + index + " ").Append(tr.name);
        if (tr.localRotation.eulerAngles != Vector3.zero)
        {
            sb.Append(" rotation=").Append(tr.localRotation.eulerAngles);
        }
        Text text = tr.GetComponent<Text>();
        if (text)
        {
            sb.Append(" text=\"").Append(text.text).Append("\" color=").Append(Hex(text.color));
        }
        Image image = tr.GetComponent<Image>();
        if (image)
        {
            sb.Append(" sprite=").Append(image.overrideSprite ? image.overrideSprite.name : "none").Append(" color=").Append(Hex(image.color));
            // Fill is printed only when it differs from the full value 1.
            if (image.fillAmount != 1)
            {
                sb.Append(" fill=").Append(image.fillAmount);
            }
        }
        Renderer renderer = tr.GetComponent<Renderer>();
        if (renderer && renderer.sharedMaterial)
        {
            sb.Append(" material=").Append(renderer.sharedMaterial.name);
        }
        Button button = tr.GetComponent<Button>();
        if (button)
        {
            sb.Append(button.enabled ? " [button]" : " [button off]");
        }
        InputField input = tr.GetComponent<InputField>();
        if (input)
        {
            sb.Append(" input=\"").Append(input.text).Append("\"");
        }
        sb.Append('\n');
        // The loop counts every child, hidden ones included, so the printed #i is exactly the
        // index that Find's #N segment expects.
        for (int i = 0; i < tr.childCount; i++)
        {
            Show(tr.GetChild(i), depth + 1, i, sb);
        }
    }

    static string Hex(Color c)
    {
        // Each channel is scaled to 0-255, rounded and written as two hex digits in RGBA order.
        // (1, 0, 0, 0.5) gives FF000080, since 127.5 rounds to the even 128.
        return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255), (int)Math.Round(c.a * 255));
    }
}
