/// <summary>
/// Play counts kept for achievements; FileIO saves them.
/// </summary>
public class Achievement
{
	public static int fishSuccessCnt = 0;
	public static int fishFailedCnt = 0;
	public static int questCount = 0;
	// Catches per fish grade, Blue to Rainbow.
	public static int[] gradeFish = new int[7];
}
