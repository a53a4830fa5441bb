/// <summary>
/// 音效和音乐，名字即Resources下Audio/的文件名
/// </summary>
public enum AudioType
{
    Cat1,
    Cat2,
    Cat3,
    Cat4,
    Cat5,
    Click,
    Bgm
}
