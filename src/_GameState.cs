/// <summary>
/// GlobalData.GameStatus seen from the menu buttons.
/// </summary>
public enum _GameState
{
	state_MapSelect = 1,
	state_Menu = 2,
	state_Fishing = 3
}
