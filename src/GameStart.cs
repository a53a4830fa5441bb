/*
 * Sets the invariant culture before anything formats numbers. It then registers both scene
 * builders and loads Loading before entering EngineLoop.Run, so Main is built only when it is
 * later loaded by name. LoadMain adds the manager objects, with AudioManager and AudioController
 * sharing one GameObject. It then instantiates the three view prefabs under the canvas and hands
 * them to GameManager.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 程序入口：注册加载场景和主场景，加载"Loading"，然后运行帧循环（读取标准输入的指令）
/// </summary>
public static class GameStart
{
    public static void Main(string[] args)
    {
        // LANG只决定游戏语言（Application.systemLanguage）；数字格式不随它变（否则法语、德语下1.12M显示成1.0,12M）
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.RegisterScene("Loading", () =>
        {
            // obj_Point starts out as three empty slots.
            new GameObject("LoadScene").AddComponent<LoadScene>().obj_Point = new GameObject[3];
        });
        SceneManager.RegisterScene("Main", LoadMain);
        SceneManager.LoadScene("Loading");
        EngineLoop.Run(Console.In, Console.Out);
    }

    /// <summary>
    /// 主场景：Canvas、各管理器和场景中的三个界面
    /// </summary>
    static void LoadMain()
    {
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("DataManager").AddComponent<DataManager>();
        new GameObject("SaveManager").AddComponent<SaveManager>();
        GameObject audio = new GameObject("AudioManager");
        audio.AddComponent<AudioManager>();
        audio.AddComponent<AudioController>();
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.view = LoadView<UIMainGameView>(canvas, "UI_MainGameView");
        game.mapview = LoadView<UIMapView>(canvas, "UI_MapView");
        game.View = LoadView<UISettingView>(canvas, "UI_SettingView");
    }

    static T LoadView<T>(Transform canvas, string name) where T : UIBase
    {
        // The prefab path is Prefabs/UI/ plus the name, and renaming the clone drops the "(Clone)"
        // suffix that Unity appends.
        GameObject view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + name), canvas);
        view.name = name;
        return view.GetComponent<T>();
    }
}
