// 界面上固定文字的翻译，Translate.translate按SaveData.Language套用
// 每条："物体路径;中文;English;日本語;Français;한국어;Deutsch"，路径用GameObject.Find找（场景中已有且激活的物体，
// 所以只放GameManager.Start翻译时开着的主界面和地图界面）
public partial class TranslatedText
{
	public static string[] translatedText =
	{
		"Canvas/UI_MainGameView/btn_Hire;雇佣;Hire;雇う;Recruter;고용;Einstellen",
		"Canvas/UI_MainGameView/btn_Office;办公室;Office;オフィス;Bureau;사무실;Büro",
		"Canvas/UI_MainGameView/btn_Enter;地图;Map;マップ;Carte;지도;Karte",
		"Canvas/UI_MainGameView/btn_DailyReward;每日奖励;Daily Reward;デイリー報酬;Récompense du jour;일일 보상;Tagesbelohnung",
		"Canvas/UI_MainGameView/btn_Setting;设置;Settings;設定;Paramètres;설정;Einstellungen",
		"Canvas/UI_MainGameView/btn_Achievement;成就;Achievements;実績;Succès;업적;Erfolge",
		"Canvas/UI_MainGameView/btn_Task;任务;Tasks;タスク;Tâches;임무;Aufgaben",
		"Canvas/UI_MainGameView/btn_Roulette;转盘;Roulette;ルーレット;Roulette;룰렛;Glücksrad",
		"Canvas/UI_MainGameView/btn_Pvp;竞技场;Arena;アリーナ;Arène;아레나;Arena",
		"Canvas/UI_MainGameView/btn_Archives;图鉴;Collection;図鑑;Collection;도감;Sammlung",
		"Canvas/UI_MainGameView/btn_Profile;个人信息;Profile;プロフィール;Profil;프로필;Profil",
		"Canvas/UI_MainGameView/btn_TopTen;排行榜;Leaderboard;ランキング;Classement;랭킹;Rangliste",
		"Canvas/UI_MainGameView/btn_Share;分享;Share;シェア;Partager;공유;Teilen",
		"Canvas/UI_MapView/btn_Shop;商店;Shop;ショップ;Boutique;상점;Laden",
		"Canvas/UI_MapView/btn_CelebrationSelection;庆典;Celebration;お祭り;Fête;축제;Fest",
		"Prefabs/UI/UI_MapView+PKView/text_Win;胜利;Victory;勝利;Victoire;승리;Sieg",
		"Prefabs/UI/UI_MapView+PKView/text_Defeat;失败;Defeat;敗北;Défaite;패배;Niederlage",
		"Prefabs/UI/UI_CeleNotificationView+Panel_CelebrationNeedPop/Text;爱心不足;Not enough hearts;ハートが足りません;Pas assez de cœurs;하트가 부족합니다;Nicht genug Herzen",
		"Prefabs/UI/UI_CeleNotificationView+Panel_NotReady/Text;庆典还不能开始;The celebration is not ready yet;お祭りはまだ始められません;La fête n'est pas encore prête;축제를 아직 시작할 수 없습니다;Das Fest ist noch nicht bereit",
	};
}
