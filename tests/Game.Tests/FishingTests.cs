/*
 * Drives casting, reeling and the fight through device tilts and reel drags. ToSpot goes from the
 * title to the first spot, Wind builds a drag around the reel centre, Lower builds a tilt sweep,
 * and Hooked casts full out, then winds in full turns until the state reaches Battle. Tests read
 * GameState through State, and read GameData's single instance for distance, tension and fish
 * values. Gauge measures a bar's drawn width from its sprite. Line and lure losses are read back
 * from Player.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FishingTests
{
	/// <summary>A new game launched from the map at the first spot.</summary>
	public static Play Fishing(int seed = 1) { return ToSpot(new Play(seed: seed)); }

	public static Play ToSpot(Play play)
	{
		return play.Do("frames 10", "tap 320 450", "frames 40", "tap 170 700", "frames 40", "tap 320 480", "frames 60");
	}

	/// <summary>Winds the reel (centre 320,288) n quarter turns clockwise, one a frame.</summary>
	public static string[] Wind(int n)
	{
		// Four points 100 pixels from the centre. Move i goes to pts[i % 4], so Wind(4) passes all
		// four and releases on 420 288 after one full turn.
		string[] pts = { "420 288", "320 188", "220 288", "320 388" };
		List<string> c = new List<string> { "down 420 288" };
		for (int i = 1; i <= n; i++) c.Add("move " + pts[i % 4]);
		c.Add("up " + pts[n % 4]);
		return c.ToArray();
	}

	/// <summary>Lowers the raised device from 90 to 30 degrees in steps of the given size a frame.</summary>
	public static string[] Lower(int step)
	{
		List<string> c = new List<string>();
		// The sweep runs from 90 - step down to 30 - step, one tilt and one frame per angle;
		// Lower(30) emits 60, 30 and 0 degrees, and 0 degrees is the tilt 0 0 -1 used for a full
		// cast.
		for (int a = 90 - step; a >= 30 - step; a -= step)
			c.AddRange(new[] { string.Format(System.Globalization.CultureInfo.InvariantCulture, "tilt 0 {0:F4} {1:F4}",
				-Mathf.Sin(a * Mathf.Deg2Rad), -Mathf.Cos(a * Mathf.Deg2Rad)), "frames 1" });
		return c.ToArray();
	}

	public static GameState._State State { get { return Play.Find<GameState>().gameState; } }

	/// <summary>Casts full out and winds until a fish bites.</summary>
	public static Play Hooked(Play play)
	{
		play.Do("tilt 0 0 -1", "frames 100");
		// At most 40 full turns are wound; if no fish has bitten by then, the assert fails the
		// test.
		for (int i = 0; i < 40 && State != GameState._State.state_Battle; i++) play.Do(Wind(4));
		Assert.Equal(GameState._State.state_Battle, State);
		return play;
	}

	[Fact]
	public void ASwingCastsTheLureAndItLandsReadyToReel()
	{
		Play play = Fishing();
		Assert.Contains("sprite MenuButton", play.Screen());
		play.Do("tilt 0 0 -1", "frames 1");
		Assert.Equal(GameState._State.state_Cast, State);
		Assert.Contains("image CastLure", play.Screen());
		// A full swing sets the distance to 150 at once, before the lure lands.
		Assert.Equal(150, GameData.Instance().Distance);
		play.Do("frames 100");
		Assert.Equal(GameState._State.state_Lure, State);
		string screen = play.Screen();
		Assert.Contains("image Reel at 320,288", screen);
		Assert.Contains("image LureRipple", screen);
		Assert.DoesNotContain("CastLure", screen);
	}

	[Fact]
	public void AWornRodShowsMessage21AndOnlyAQuickSwingCastsAsFarAsTheLineReaches()
	{
		Play play = Fishing();
		// A duration of 0.5 counts as a worn rod, and casting opens message 21 instead of casting.
		Player.Instance().GetSelectRodData().CurDuration = 0.5f;
		play.Do("tilt 0 0 -1", "frames 2");
		Assert.Equal(GameState._State.state_PopuMsg, State);
		// The screen description writes newlines escaped, hence the Replace.
		Assert.Contains(GlobalData.Instance().textSetup.GetString(21).Replace("\n", "\\n"), play.Screen());
		play.Do("tap 450 80", "frames 2");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.DoesNotContain("popup", play.Screen());

		Player.Instance().GetSelectRodData().CurDuration = 50;
		// A sweep of 2 degrees a frame does not cast; raising the device and sweeping 30 degrees a
		// frame casts at power 0.5 and distance 75.
		play.Do(Lower(2));
		Assert.Equal(GameState._State.state_Idle, State);
		play.Do("tilt 0 -1 0", "frames 1").Do(Lower(30));
		Assert.Equal(GameState._State.state_Cast, State);
		Assert.Equal(0.5f, GameData.Instance().CastPower, 3);
		Assert.Equal(75, GameData.Instance().Distance, 1);

		play = new Play(seed: 1);
		// A line length of 60 caps the full cast at 60.
		Player.Instance().GetSelectLineData().CurLength = 60;
		ToSpot(play).Do("tilt 0 0 -1", "frames 1");
		Assert.Equal(60, GameData.Instance().Distance);
	}

	[Fact]
	public void WindingReelsTheLureInAndAnEmptyLureGoesBackToIdleWithNothingCarriedIntoTheNextCast()
	{
		// Lower(6) is a gentle cast that lands about 15 feet out.
		Play play = Fishing().Do(Lower(6)).Do("frames 100");
		Assert.Equal(GameState._State.state_Lure, State);
		float distance = GameData.Instance().Distance;
		Assert.InRange(distance, 14, 16);
		play.Do(Wind(4));
		// One full turn reels in twice the gear ratio.
		Assert.Equal(distance - 2 * GameData.Instance().GearRatio, GameData.Instance().Distance, 3);
		play.Do(Wind(30));
		Assert.Equal(GameState._State.state_Vain, State);
		play.Do("frames 40");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.DoesNotContain("image Reel", play.Screen());
		// The next full cast starts fresh at 150, so the empty lure carried nothing over.
		play.Do("tilt 0 -1 0", "frames 10", "tilt 0 0 -1", "frames 100");
		Assert.Equal(GameState._State.state_Lure, State);
		Assert.Equal(150, GameData.Instance().Distance);
	}

	[Fact]
	public void BitesComeBeyond20FeetAndTheFirstThreeAreFish0()
	{
		for (int seed = 1; seed <= 4; seed++)
		{
			Play play = Fishing(seed);
			// Seeds 1 to 3 set fishing counts 0, 1 and 2, and each bites fish 0; seed 4 with count
			// 3 bites one of the spot's fish.
			Player.Instance().FishingCount = seed == 4 ? 3 : seed - 1;
			Hooked(play);
			GameData data = GameData.Instance();
			Assert.True(data.Distance > 20);
			if (seed < 4) Assert.Equal(0, data.FishID);
			else Assert.Contains(data.FishID, Play.Find<MapFishData>().fishID);
		}
	}

	[Fact]
	public void TheFightFollowsHpAndTensionTheRaisedRodTiresTheFishAndTheOpenSpoolLetsItRun()
	{
		Play play = Hooked(Fishing());
		GameData data = GameData.Instance();
		// The first turn is wound with the rod lowered (0 0 -1) and the second raised (0 -1 0);
		// the raised turn must take more than 1.5 times as much hp.
		play.Do("frames 30", "tilt 0 0 -1");
		float hp = data.FishHp1 + data.FishHp2;
		play.Do(Wind(4));
		float lowered = hp - data.FishHp1 - data.FishHp2;
		hp = data.FishHp1 + data.FishHp2;
		play.Do("tilt 0 -1 0").Do(Wind(4));
		Assert.True(hp - data.FishHp1 - data.FishHp2 > lowered * 1.5f);
		// The strength bar shows FishHp1 over MaxFishHp and the tension bar shows Tension over
		// MaxTension.
		Assert.Equal(data.FishHp1 / data.MaxFishHp, Gauge("UIGaugeStr"), 3);
		Assert.Equal(data.Tension / data.MaxTension, Gauge("UIGaugeTension"), 3);

		float distance = data.Distance, tension = data.Tension;
		// A tap on the reel centre opens the spool: reel state 0, the fish runs more than 3 feet
		// out and tension drops.
		play.Do("tap 320 288", "frames 10");
		Assert.Equal(0, Play.Find<ReelControl>().ReelState);
		Assert.True(data.Distance > distance + 3);
		Assert.True(data.Tension < tension);

		// A tap at 320 850 pauses and freezes the distance; any tap resumes the fight.
		play.Do("tap 320 850", "frames 2");
		Assert.Equal(GameState._State.state_Pause, State);
		Assert.Contains("image PauseMessage", play.Screen());
		distance = data.Distance;
		play.Do("frames 10");
		Assert.Equal(distance, data.Distance);
		play.Do("tap 100 100", "frames 2");
		Assert.Equal(GameState._State.state_Battle, State);
		Assert.DoesNotContain("PauseMessage", play.Screen());
		Assert.True(data.Distance > distance);
	}

	[Fact]
	public void TheBiteShowsAFullStrengthBar()
	{
		Hooked(Fishing());
		Assert.Equal(1, Gauge("UIGaugeStr"), 3);
	}

	static float Gauge(string name)
	{
		foreach (RF_SpriteManager man in RF_SpriteManager.All)
			if (man != null)
				foreach (Sprite s in man.Sprites)
					if (s.client != null && s.client.name == name) return (s.v3.x - s.v1.x) / 500f;
		return -1;
	}

	[Fact]
	public void AFishReeledInTiredIsCaughtAndTheResultScreenOpens()
	{
		Play play = Hooked(Fishing()).Do("tilt 0 0 -1");
		for (int i = 0; i < 60 && State == GameState._State.state_Battle; i++) play.Do(Wind(4));
		Assert.Equal(GameState._State.state_Catch, State);
		play.Do("frames 40");
		Assert.Equal(GameState._State.state_Result, State);
		string screen = play.Screen();
		Assert.Contains("text \"Perch\"", screen);
		Assert.Contains("sprite UI_Button01", screen);
		Assert.DoesNotContain("UIGaugeStr", screen);
	}

	[Fact]
	public void OverTensionBreaksTheLineUsesALureAndShowsMessage18()
	{
		Play play = Fishing();
		// A line tension of 3, applied by resetting the line type, lets a raised-rod turn break
		// it. The break shortens the line to 285 and uses one lure, leaving 4.
		Player.Instance().GetSelectLineData().tension = 3;
		Play.Find<LineManager>().SetLineType(0);
		Hooked(play).Do("tilt 0 -1 0");
		for (int i = 0; i < 10 && State == GameState._State.state_Battle; i++) play.Do(Wind(4));
		Assert.Equal(GameState._State.state_Failed, State);
		Assert.Equal(285, Player.Instance().GetSelectLineData().CurLength);
		play.Do("frames 70");
		Assert.Equal(4, Player.Instance().GetSelectLureData().Quantity);
		Assert.Contains(GlobalData.Instance().textSetup.GetString(18), play.Screen());
		play.Do("tap 450 80", "frames 2");
		Assert.Equal(GameState._State.state_Idle, State);
		// After the popup closes, MaxDistance follows the shortened line.
		Assert.Equal(285, GameData.Instance().MaxDistance);
	}

	[Fact]
	public void AFishRunningFarBreaksTheLineAndTheLastLureLostSendsThePlayerToTheMap()
	{
		Play play = Fishing();
		// With only one lure left, losing it sends the player to the map and saves.
		Player.Instance().GetSelectLureData().Quantity = 1;
		Hooked(play).Do("tap 320 288");
		// The spool is left open and the fish runs until the line breaks, checked every 30 frames
		// up to 60 times.
		for (int i = 0; i < 60 && State == GameState._State.state_Battle; i++) play.Do("frames 30");
		Assert.Equal(GameState._State.state_Failed, State);
		play.Do("frames 70");
		Assert.Equal(0, Player.Instance().GetLureCount());
		Assert.Contains(GlobalData.Instance().textSetup.GetString(20), play.Screen());
		string save = Path.Combine(play.DataPath, "data");
		File.Delete(save);
		play.Do("tap 450 80", "frames 2");
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(File.Exists(save));
	}
}
