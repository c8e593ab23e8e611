/// <summary>
/// Menu frames, the types UIFrameProcess.ShowUIFrame takes; 10 is the title's fish album.
/// </summary>
public class GUIStatusDefine
{
	public const int eGUIMain = 0;			// player info
	public const int eGUIOption = 1;
	public const int eGUIFishTank = 2;
	public const int eGUIStore = 3;			// bucks shop
	public const int eGUIQuest = 4;
	public const int eGUIHarbor = 5;		// fish sales
	public const int eGUIInfo = 6;			// inventory
	public const int eGUITrade = 7;			// equipment shop
	public const int eGUIHarborOption = 8;	// gear sales
	public const int eGUIHarborCredit = 9;	// coin repair
}
