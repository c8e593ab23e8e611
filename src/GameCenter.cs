/*
 * Keeps a static reference to this component for global access. It also holds private arrays of
 * leaderboard and achievement identifier strings and a public resultScore. The public methods take
 * an index together with a score or a percentage.
 */
using UnityEngine;


public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this field, so with several GameCenter objects the one that woke last
	/// is the one reached.
	/// </summary>
	public static GameCenter instance;

	
	/// <summary>
	/// Six leaderboard identifiers.
	/// </summary>
	private string [] leaderboadId = {
		"com.nordenex.realfishing.leaderboard.total",
		"com.nordenex.realfishing.leaderboard.sunnybeach",
		"com.nordenex.realfishing.leaderboard.lighthouse",
		"com.nordenex.realfishing.leaderboard.twin",
		"com.nordenex.realfishing.leaderboard.marian",
		"com.nordenex.realfishing.leaderboard.ice"
	};
	
	/// <summary>
	/// The trailing comma after the last entry is allowed in a C# array initializer.
	/// </summary>
	private string [] achievmentId = {
		"com.obsator.realfishing.successful10",
		"com.obsator.realfishing.successful50",
		"com.obsator.realfishing.successful100",
		"com.obsator.realfishing.successful500",
		"com.obsator.realfishing.successful1000",
		"com.obsator.realfishing.Eclass",
		"com.obsator.realfishing.Dclass",
		"com.obsator.realfishing.Cclass",
		"com.obsator.realfishing.Bclass",
		"com.obsator.realfishing.Aclass",
		"com.obsator.realfishing.Sclass",
		"com.obsator.realfishing.SSclass",
		"com.obsator.realfishing.quest10",
		"com.obsator.realfishing.quest25",
		"com.obsator.realfishing.Allquest",
		"com.obsator.realfishing.map1",
		"com.obsator.realfishing.map2",
		"com.obsator.realfishing.map3",
		"com.obsator.realfishing.map4",
		"com.obsator.realfishing.Upgrade1",
		"com.obsator.realfishing.Upgrade2",
		"com.obsator.realfishing.coin1",
		"com.obsator.realfishing.coin2",
		"com.obsator.realfishing.coin3",
		"com.obsator.realfishing.Bucks1",
		"com.obsator.realfishing.Bucks2",
		"com.obsator.realfishing.Bucks3",
		"com.obsator.realfishing.5lbs",
		"com.obsator.realfishing.50lbs",
		"com.obsator.realfishing.500lbs",
		"com.obsator.realfishing.5000lbs",
		"com.obsator.realfishing.10000lbs",
		"com.obsator.realfishing.rank1",
		"com.obsator.realfishing.rank2",
		"com.obsator.realfishing.rank3",
		"com.obsator.realfishing.rank4",
		"com.obsator.realfishing.rank5",
		"com.obsator.realfishing.rank6",
		"com.obsator.realfishing.rank7",
		"com.obsator.realfishing.rank8",
		"com.obsator.realfishing.rank9",
		"com.obsator.realfishing.fails1",
		"com.obsator.realfishing.fails2",
		"com.obsator.realfishing.fails3",
		"com.obsator.realfishing.collects1",
		"com.obsator.realfishing.collects2",
	};
	
	public double resultScore;
	
	void Awake()
	{
		instance = this;
	}
	
	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	// Use this for initialization
	void Start () {
	}
	
	public void ShowLeaderBoard()
	{
	}

	public void SetHighScore(int index, double score)
	{
	}

	public void GetHighScore(int index)
	{
	}
	
	public void ShowAchievement()
	{

	}
	
	public void SumitAchievement(int index, float percent)
	{
	}
}
