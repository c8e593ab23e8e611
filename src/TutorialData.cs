/// <summary>
/// Hint pages of TutorialManager shown while fishing.
/// </summary>
public class TutorialData
{
	public class eTutorialID
	{
		public const int TUTORIAL_ID_LAKEWATER = 7;
		public const int TUTORIAL_ID_CAST = 8;			// with the device animation
		public const int TUTORIAL_ID_PULLLURE = 9;		// with the reel spin mark
		public const int TUTORIAL_ID_BATTLE = 10;
	}
}
