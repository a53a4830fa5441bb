/*
 * Each call plays or pauses the AudioSource on the same GameObject.
 */
using UnityEngine;

/// <summary>
/// 设置界面上的背景音乐开关，控制同一物体上的AudioSource
/// </summary>
public class AudioManagerBg : MonoBehaviour
{
    public void OpenMusic()
    {
        GetComponent<AudioSource>().Play();
    }

    public void PauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }
}
