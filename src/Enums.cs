/*
 * Collects shared enums of two kinds: flag sets that combine with bitwise OR, and plain enums for
 * scores, equipment, guides, stages, UI, stores and channels.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// Members are powers of two, so Awake | Click gives 5 and stores both moments.
/// </summary>
[Flags]
public enum DriverTime
{
	Awake = 1,
	Start = 2,
	Click = 4,
	Call = 8,
	Enable = 16,
	Destroy = 32,
	OnShow = 64
}

public enum ScoreSource
{
	Enemy = 1,
	Prop,
	DangerCombo,
	Award
}

public enum DownloadResult
{
	Success,
	TimeOut,
	Error
}

public enum IconType
{
	Role = 1,
	Equip,
	Prop
}

public enum EquipQuality
{
	White = 1,
	Green,
	Blue,
	Purple,
	Orange
}

/// <summary>
/// Bits combine, so Quality | Lev equals 5 to switch on two fields.
/// </summary>
[Flags]
public enum InfoSwitch
{
	Quality = 1,
	StarLev = 2,
	Lev = 4
}

public enum UseType
{
	None,
	StartUse,
	ClickUse,
	EndUse,
	PromptlyUse,
	DropBox,
	/// <summary>
	/// Size follows the six real members and so equals 6.
	/// </summary>
	Size
}

[Flags]
public enum PersistentFlags
{
	None = 0,
	/// <summary>
	/// Takes the value 1 implicitly, the only bit defined besides None.
	/// </summary>
	PersistentDoubleGolds
}

public enum GuideType
{
	None,
	OpenWin,
	ClickBtn,
	OpenDlg,
	LevUp
}

public enum GuideWin
{
	None,
	MainWindow,
	StagePreWindow,
	SelectWindow
}

public enum GuideDLG
{
	None,
	Unlock,
	GiftWish,
	CommonSkill
}

public enum GuideLevUp
{
	None,
	Role,
	Weapon
}

public enum AchieveType
{
	TotalMonsterKilled = 1,
	TotalBossKilled,
	TotalPropGot,
	PassedStageNum,
	FullStarStageNum,
	TotalStarNum,
	EndlessEnterTime,
	MaxScoreInEndless,
	MaxBossKilledInEndless,
	MaxCombo,
	AvatarPurchaseNum,
	DifferentWeaponNum,
	DifferentArmorNum,
	EquipUpgradeNum,
	WeaponUpgradeNum,
	HelmetUpgradeNum,
	ClothUpgradeNum,
	AuxiliaryUpgradeNum,
	AvatarUpgradeNum,
	PerfectStageNum,
	TotalGoldGot
}

public enum OperaPlatform
{
	AppStore,
	MobileMM,
	Game91,
	Game360
}

public enum pOperator
{
	None,
	Mobile,
	Unicom,
	Telecom
}

[Flags]
public enum PropertyType
{
	Hp = 1,
	Attack = 2,
	Score = 4,
	/// <summary>
	/// All equals Hp | Attack | Score, that is 1 + 2 + 4.
	/// </summary>
	All = 7
}

public enum UIGroup
{
	Home,
	Running
}

public enum Gender
{
	UNKNOW = 0,
	MALE,
	FEMALE
}

public enum SkillFlag
{
	None,
	Hp,
	Spurt,
	Super,
	/// <summary>
	/// Size comes after four members and equals 4.
	/// </summary>
	Size
}

/// <summary>
/// Directions are single bits, so Up | Left equals 5.
/// </summary>
[Flags]
public enum PosToTarget
{
	None = 0,
	Up = 1,
	Down = 2,
	Left = 4,
	Right = 8
}

public enum StageType
{
	None,
	Normal,
	Boss,
	LimitLess,
	/// <summary>
	/// TypeSize comes after four members and equals 4.
	/// </summary>
	TypeSize
}

public enum StageItemCenterEvent
{
	EnterCenter,
	LeaveCenter
}

public enum ChannelType
{
	Default,
	Wan37,
	YouXi4399,
	AiQiYi,
	HuaWei,
	JinLi,
	KuPai,
	Lenove_Game,
	Lenove_App,
	Oppo,
	Qihu360,
	TencentShuaJi,
	VIVO,
	WanDouJia,
	XiaoMi,
	YouKuTuDou,
	VIVO_Store,
	ZhuShou91,
	BaiduShouji,
	BaiduDuoKu,
	BaiduTieBa,
	YingYongBao,
	PengYouWan,
	LeShi,
	MeiZhu,
	DangLe,
	UC,
	Anzhi,
	KuGou,
	YiJie,
	QingNing,
	Aliyun
}

public enum UITypes
{
	None = 0,
	Mount = 1,
	Window = 2,
	Dlg = 3,
	Tip = 4
}

public enum SendTime
{
	None,
	Awake,
	OnEnable,
	Start,
	OnDisable,
	OnDestroy,
	Update,
	OnClick
}

public enum MsgType
{
	None,
	/// <summary>
	/// None takes 0 implicitly, so StageTalk = 1 follows it without a gap.
	/// </summary>
	StageTalk = 1,
	Size = 2
}

public enum PriceType
{
	None,
	Gold,
	Jewel,
	Money
}
