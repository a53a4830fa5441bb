/*
 * Sends game sounds to AudioManager. Awake publishes the component in _instance, and Start turns
 * the background music on one frame later. PlayMusic turns a small index into a sound.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏里播放声音的入口，交给AudioManager播放（音量和静音按SaveData）
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController _instance;

    // PlayMusic的编号：0-4猫咪的叫声，5点击
    static readonly AudioType[] sounds = { AudioType.Cat1, AudioType.Cat2, AudioType.Cat3, AudioType.Cat4, AudioType.Cat5, AudioType.Click };

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        StartCoroutine(PlayBgmAsync());
    }

    // 等一帧，AudioManager.Start读好SaveData后再放背景音乐（静音时AudioManager不放）
    IEnumerator PlayBgmAsync()
    {
        yield return null;
        OpenMusic();
    }

    public void PlayMusic(int index)
    {
        // The index must be 0 to 5, because any other value throws from the array lookup.
        AudioManager.Instance.PlaySound(sounds[index]);
    }

    public void OpenMusic()
    {
        AudioManager.Instance.ChangeBgm(AudioType.Bgm);
    }

    public void PauseMusic()
    {
        AudioManager.Instance.MuteBgm(true);
    }
}
