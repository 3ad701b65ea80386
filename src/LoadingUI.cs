/*
 * Loads the named scene at once, replacing the current one, with no loading screen.
 */
using UnityEngine.SceneManagement;

public class LoadingUI
{
    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
