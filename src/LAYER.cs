public enum LAYER
{
	NONE = -1,
	MAIN,
	PLAYER,
	/// <summary>
	/// Shares value 1 with PLAYER, so a switch cannot list both as cases.
	/// </summary>
	ENEMY = 1,
	ENEMY_S_OFF,
	MAP,
	MAP_GIRL,
	UI = 5,
	BATTLE,
	USER_0,
	/// <summary>
	/// USER_1 starts at 8; members run to MAX at 23.
	/// </summary>
	USER_1 = 8,
	USER_2,
	USER_3,
	USER_4,
	USER_5,
	USER_6,
	USER_7,
	USER_8,
	USER_9,
	USER_10,
	USER_11,
	FADE,
	DIALOG,
	ERROR,
	UI_BACKGROUND,
	MAX,
	BATTLE_IMG,
	USER_TUTORIAL,
	DL,
	TOP,
	/// <summary>
	/// GL.AddCameraEx makes at most one extra camera per layer.
	/// </summary>
	MAX_CAMERA = 32
}
