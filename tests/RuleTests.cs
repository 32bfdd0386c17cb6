/*
 * Checks the rules that the game's behaviour rests on. The served discount rate sets the badge,
 * and a missing file leaves the defaults. Back quits, with an extra ad call in the free edition,
 * and interstitials are spaced in time. Markers and the open-string zone play the expected string
 * and pitch.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Rate 0 hides the badge. Rate 100 shows it as Free with a 0.4 pulse and no first label. Rate
	/// 40 shows both labels, with "40%" and a pulse of 1.
	/// </summary>
	[Theory]
	[InlineData ("0", false, false, false, "", 1f)]
	[InlineData ("100", true, false, true, "Free", 0.4f)]
	[InlineData ("40", true, true, true, "40%", 1f)]
	public void DiscountBadgeFollowsTheServedRate (string rate, bool badge, bool label1, bool redIcon, string text, float pulse)
	{
		Serve ("files.example/udpro/discount.txt", rate);
		Start ();
		Run ("wait 0.1");
		Assert.Equal (badge, Commands.Find ("Discount").activeSelf);
		Assert.Equal (label1, Commands.Find ("Label1").activeSelf);
		Assert.Equal (redIcon, Commands.Find ("RedIcon").activeSelf);
		Assert.Equal (text, Get<UILabel> ("Label2").text);
		Assert.Equal (pulse, Get<TweenScale> ("RedIcon").duration);
	}

	[Fact]
	public void AMissingDiscountFileChangesNothing ()
	{
		Serve ();
		string said = Start () + Run ("wait 0.1");
		Assert.Contains ("Error:Discount Check", said);
		Assert.Contains ("Error:Games Check", said);
		Assert.True (Commands.Find ("Discount").activeSelf);
		Assert.False (Commands.Find ("RedIcon").activeSelf);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void BackWithNothingOpenQuitsAndTheFreeEditionAsksStartAppFirst (bool pro)
	{
		Start ();
		SceneManager.isPro = pro;
		string back = Run ("key escape");
		Assert.Equal (!pro, back.Contains ("[startapp] onBackPressed"));
		Assert.Contains ("[app] Quit", back);
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void ProEditionStartsWithoutAds ()
	{
		SceneManager.isPro = true;
		string start = Start () + Run ("wait 4");
		Assert.False (Commands.Find ("ProAd").activeSelf);
		Assert.DoesNotContain ("[startapp]", start);
		Assert.DoesNotContain ("AdmobPlugin", start);
	}

	[Fact]
	public void InterstitialsComeAtMostEvery180SecondsThenEach120More ()
	{
		Start ();
		// Each pair of times straddles the point at which the next ad becomes due. The earlier
		// time of each pair is refused, and the later one shows an ad.
		float[] times = { 179, 181, 479, 482, 900, 903 };
		bool[] shown = { false, true, false, true, false, true };
		for (int i = 0; i < times.Length; i++) {
			Time.time = times [i];
			Assert.Equal (shown [i], Said (SceneManager.showStartAppAdd).Contains ("[startapp] showAd"));
		}
		// The pro edition shows no ad even long after every threshold has passed.
		SceneManager.isPro = true;
		Time.time = 5000;
		Assert.DoesNotContain ("[startapp] showAd", Said (SceneManager.showStartAppAdd));
	}

	/// <summary>
	/// A touch on a fret marker plays the string and koma that Note gives for its value.
	/// </summary>
	[Theory]
	[InlineData (44, 0)]
	[InlineData (13, 0)]
	[InlineData (119, 0)]
	[InlineData (44, 3)]
	public void AMarkerSoundsTheStringAndKomaOfItsValue (int value, int transpose)
	{
		// The transposition is stored before Play. The expected line does not depend on it, so
		// with a transposition of 0 or 3, value 44 must give the same sound.
		PlayerPrefs.SetInt ("transpoze", transpose);
		Play ();
		string expected = string.Format ("[audio] Ud source {0} play pitch {1:0.0000}", Note.getTel (value), Note.pitchCal (Note.getKoma (value)));
		Assert.Contains (expected, Run (At ("touch", Camera.main.WorldToScreenPoint (Marker (value).transform.position))));
	}

	[Fact]
	public void TheOpenStringZoneFollowsTheLine ()
	{
		Play ();
		float line = Camera.main.WorldToScreenPoint (Commands.Find ("BosTel").transform.position).x;
		// The line is expected 1.6 × 40 = 64 pixels left of the right edge at 1280, that is near
		// 1216, to within one decimal.
		Assert.Equal (1280 - 1.6 * 40, line, 1);
		// Five pixels right of the line gives string 0 at pitch 1, the open string. Five pixels
		// left must give some other pitch.
		Assert.Contains ("source 0 play pitch 1.0000", Run (At ("touch", new Vector3 (line + 5, 688))));
		Assert.DoesNotContain ("pitch 1.0000", Run (At ("touch", new Vector3 (line - 5, 688))));
	}
}
