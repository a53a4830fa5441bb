/*
 * Keeps the save file on disk. Awake creates the save directory and writes the default SaveData
 * when no file exists yet. Quitting or pausing stamps LeftTime and writes SaveData.Instance
 * through IOHelper.
 */
using System.IO;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    private void Awake()
    {
        // 创建文件夹
        IOHelper.CreateDirectory(GameDefines.SAVEDATA_DIRECTORY);
        // 存档文件名
        string filename = GameDefines.SAVEDATA_FILENAME;

        FileInfo file = new FileInfo(filename);
        // 直接保存
        if (!file.Exists)
        {
            Debug.Log("初次默认加载");
            IOHelper.SetData(filename, SaveData.GetDefaultSaveData());
        }

        Debug.Log(GameDefines.SAVEDATA_FILENAME);
    }

    private void OnApplicationQuit()
    {
        SaveData.Instance.LeftTime = System.DateTime.Now;
        Save();
        
    }

    /// <summary>
    /// LeftTime is stamped only when the app pauses (state true), but the data is written on both
    /// pause and resume.
    /// </summary>
    private void OnApplicationPause(bool state)
    {
        if(state)
        {
            SaveData.Instance.LeftTime = System.DateTime.Now;
            
            
        }
        Save();
        
    }

    public static void Save()
    {
        IOHelper.SetData(GameDefines.SAVEDATA_FILENAME, SaveData.Instance);
    }
}
