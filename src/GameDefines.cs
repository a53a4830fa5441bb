/// <summary>
/// Holds project-wide constants: Resources path prefixes for UI prefabs, sounds, audio and sprites,
/// the save file location under the persistent data path, and fixed game balance counts and limits.
/// </summary>
public class GameDefines
{

	#region Prefab Paths

	/// <summary>
	/// This is a prefix, not a folder, so a UI name is appended straight after it, and a view named
	/// Main resolves to Prefabs/UI/UI_Main.
	/// </summary>
	public const string PREFAB_DIRECTORY_UI = "Prefabs/UI/UI_";
	public const string PREFAB_DIRECTORY_SOUND = "Prefabs/Sound/";
	public const string AUDIO_DIRECTORY = "Audio/";
    public const string UI_DIRECTORY = "Prefabs/UI/";

    /// <summary>
    /// These are static rather than const because persistentDataPath is only known at run time.
    /// Static initialisers run in declaration order, so this field must stay above
    /// SAVEDATA_FILENAME, which builds on it.
    /// </summary>
    public static string SAVEDATA_DIRECTORY = UnityEngine.Application.persistentDataPath + "/Data";
    public static string SAVEDATA_FILENAME = SAVEDATA_DIRECTORY + "/Save";

    #endregion

    #region Game Balance

    public const string EMPLOYEE_HEAD_SPRITE = "Sprites/library/head"; // 员工头部Sprite的Resources路径
	public const string EMPLOYEE_BODY_SPRITE = "Sprites/library/body"; // 员工身体Sprite的Resources路径
	public const string BUILDING_SPRITE = "Sprites/building/"; // 建筑物Sprite的Resources路径
	public const int DEFAULT_GRID_COUNT = 2; // 游戏默认允许雇佣的玩家网格数
	public const int MAX_GRID_COUNT = 15; // 游戏，最多允许雇佣的玩家网格数
	public const int DEFAULT_BUILDINGS_COUNT = 5; // 默认建筑物总数，用于坑位
	public const float DEFAULT_GOLD_TIME = 1; // 每1s，员工网格的金币收益计算一次，这里是1s
	public const int DEFAULT_ACHIEVEMENT_COUNT = 16; // 成就总数
	public const int DEFAULT_TASK_COUNT = 4; // 每日任务总数
	public const int DEFAULT_BUFF_COUNT = 5; // 经理Buff的总数
	public const int DEFAULT_CELEBRATION_COUNT = 4; // 庆典数量
	public const int DEFAULT_MAXLV = 124; // 默认等级上限
	public const float DEFAULT_TOURISTTIME = 120; // 旅游的间隔时间
	public const float DEFAULT_TOURISTSTAYTIME = 120; // 旅游的停留时间
	public const int DEFAULT_PVP_COUNT = 26; // PVP最大等级限制

	#endregion Game Balance

}
