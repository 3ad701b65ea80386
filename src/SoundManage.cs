/*
 * Plays sound clips from Resources on a given object; the class hands out only one shared
 * instance.
 */
using UnityEngine;

public class SoundManage
{
    private static SoundManage instance;

    public static SoundManage GetInstance()
    {
        if (instance == null)
        {
            instance = new SoundManage();
        }
        return instance;
    }

    // Plays Resources/Sound/<name> through the object's AudioSource.
    public void PlayerSound(GameObject obj, string name, bool loop = false)
    {
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            // Each object reuses its one source, so a new call replaces whatever that object was
            // playing.
            source = obj.AddComponent<AudioSource>();
        }
        source.clip = Resources.Load<AudioClip>("Sound/" + name);
        source.loop = loop;
        source.Play();
    }
}
