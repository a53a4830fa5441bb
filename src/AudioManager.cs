/*
 * Plays sound effects and background music, applying the volume and mute settings kept in
 * SaveData. Awake loads one clip per AudioType name, and Start caches SaveData, so the play and
 * volume methods rely on Start having run. Each effect gets its own pooled object, which goes back
 * to the pool after its clip's length, while music reuses a single pooled source.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    GameObject effectClip;
    GameObject bgmClip;

    AudioSource bgm;

    List<AudioSource> effects;

    Dictionary<AudioType, AudioClip> clipDic = new Dictionary<AudioType, AudioClip>();
    SaveData saveData;

    void Awake()
    {

        effects = new List<AudioSource>();
        effectClip = AssetManager.LoadAssetsFormResource<GameObject>("Prefabs/Sound/EffectClip");
        bgmClip = AssetManager.LoadAssetsFormResource<GameObject>("Prefabs/Sound/BgmClip");

        var enums = System.Enum.GetNames(typeof(AudioType));

        foreach (var item in enums)
        {
            // The enum name gives the resource path, Audio/<name>, and is parsed back to its value
            // to key the dictionary.
            clipDic.Add((AudioType)System.Enum.Parse(typeof(AudioType), item), AssetManager.LoadAssetsFormResource<AudioClip>("Audio/" + item));
        }

    }

    void Start()
    {
        saveData = SaveData.Instance;
    }

    public void PlaySound(AudioType type)
    {
        // Muted effects are not played at all, rather than played at zero volume.
        if(saveData.MuteEffect){ return; }
        var effect = MonoSingleton<GameObjectPool>.Instance.CreateObject(effectClip, transform);
        var source = effect.GetComponent<AudioSource>();
        source.clip = clipDic[type];
        source.volume = SaveData.Instance.EffectVolume;
        source.Play();
        // Every played source stays in this list, so later volume and mute changes reach it too.
        effects.Add(source);
        MonoSingleton<GameObjectPool>.Instance.CloseGameObjectDelay(effect, clipDic[type].length);
    }


    public void ChangeBgm(AudioType type)
    {   
        if(saveData.MuteBgm) { return; }
        // The first call creates the single music source, and later calls only swap its clip.
        if (!bgm)
        {
            var bgmObj = MonoSingleton<GameObjectPool>.Instance.CreateObject(bgmClip, transform);
            bgm = bgmObj.GetComponent<AudioSource>();
        }
        bgm.clip = clipDic[type];
        bgm.volume = saveData.BgmVolume;
        bgm.Play();
    }

    public void ChangeEffectVolume(float vol)
    {
        saveData.EffectVolume = vol;
        foreach(var effect in effects)
        {
            effect.volume = vol;
        }
    }

    public void ChangeBgmVolume(float vol)
    {
        saveData.BgmVolume = vol;
        // bgm is set only in ChangeBgm, which applies the saved volume when it creates it; muted
        // music stays at zero.
        if (bgm) { bgm.volume = saveData.MuteBgm ? 0 : vol; }
    }

    public void MuteEffect(bool mute)
    {
        saveData.MuteEffect = mute;
        foreach (var effect in effects)
        {
            effect.volume = mute?0:saveData.EffectVolume;
        }

    }

    public void MuteBgm(bool mute)
    {
        saveData.MuteBgm = mute;
        // Muted at startup, ChangeBgm made no source: unmuting starts the music.
        if (!bgm) { ChangeBgm(AudioType.Bgm); return; }
        bgm.volume = mute ? 0 : saveData.BgmVolume;

    }

}
