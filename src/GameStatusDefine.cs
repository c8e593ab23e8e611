/// <summary>
/// What the map select screen is doing.
/// </summary>
public class GameStatusDefine
{
	public const int eGameIdlle = 1;
	public const int eGameUI = 2;
	public const int eGameBoat = 3;
}
