/*
 * Drives the lessons panel through host commands and checks what it prints and shows. A loaded
 * song enables Play and reports its parts, and each part plays only its slice of the notes. The
 * kind popup filters the grid, and a song whose file is not served leaves the list open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The lessons panel: songs from the lesson server's lists, played whole or a part at a time.
/// </summary>
public class LessonTests : GameTest
{
	void OpenWorks ()
	{
		Play ();
		Run ("click MenuButton", "click MenuDersler", "wait 0.1", "click InfoClose", "wait 0.5", "click Works", "wait 0.1");
	}

	/// <summary>
	/// Keeps only the trimmed lines that begin with the Ud audio prefix, so other output printed
	/// between the notes does not upset the order being compared.
	/// </summary>
	static string[] Sounds (string said)
	{
		return said.Split ('\n').Where (l => l.StartsWith ("[audio] Ud")).Select (l => l.Trim ()).ToArray ();
	}

	/// <summary>
	/// Builds each expected line from Note's own string and koma functions, so these tests check
	/// order and slicing rather than the note mapping; the pitch is printed with four decimals to
	/// match the output.
	/// </summary>
	static string[] SoundsOf (params int[] values)
	{
		return values.Select (v => string.Format ("[audio] Ud source {0} play pitch {1:0.0000}", Note.getTel (v), Note.pitchCal (Note.getKoma (v)))).ToArray ();
	}

	[Fact]
	public void ASongLoadsAndPlaysItsNotesInOrder ()
	{
		OpenWorks ();
		Assert.False (Get<UIButton> ("Play").isEnabled);
		Run ("click Hicaz Pesrev", "wait 0.1");
		Assert.False (Commands.Find ("DerslerList").activeSelf);
		Assert.True (Get<UIButton> ("Play").isEnabled);
		Assert.Equal ("0/2", Get<UILabel> ("PartsLabel").text);
		string played = Run ("click Play", "wait 0.15");
		// Shortly after Play, the marker of the first note (value 44) is expected to be scaled
		// past 1.31, before the rest of the song has played.
		Assert.True (Marker (44).transform.localScale.x > 1.31f);
		played += Run ("wait 3");
		Assert.Equal (SoundsOf (44, 49, 57, 61, 66), Sounds (played));
		Assert.Equal ("play", Get<UIButton> ("Play").normalSprite);
		Assert.Contains ("openImage(https://lessons.example/sheets/e1.jpg, Hicaz Pesrev)", Run ("click Sheet"));
		Assert.Contains ("openYoutube(vidHicaz01)", Run ("click Video"));
		Run ("set SpeedSlider 1");
		Assert.Equal ("2x", Get<UILabel> ("SpeedLabel").text);
		Run ("click TestSong");
		Assert.Equal (2, Player.songArray.Count);
		Assert.Equal ("0/1", Get<UILabel> ("PartsLabel").text);
		Assert.Contains ("[analytics] screen Playing", Run ("click DerslerBack"));
		Assert.Equal (States.Playing, SceneManager.state);
	}

	[Fact]
	public void APartPlaysOnlyItsSlice ()
	{
		OpenWorks ();
		// From 0/2, three NextPart clicks end at 2/2, so the third click does not carry the count
		// past the last part.
		Run ("click Hicaz Pesrev", "wait 0.1", "click NextPart", "click NextPart", "click NextPart");
		Assert.Equal ("2/2", Get<UILabel> ("PartsLabel").text);
		// Of the five notes, part 2 holds the last two and part 1 holds the first three.
		Assert.Equal (SoundsOf (61, 66), Sounds (Run ("click Play", "wait 2")));
		Run ("click PrevPart");
		Assert.Equal ("1/2", Get<UILabel> ("PartsLabel").text);
		Assert.Equal (SoundsOf (44, 49, 57), Sounds (Run ("click Play", "wait 2")));
	}

	[Fact]
	public void TheKindPopupShowsOnlyThatKind ()
	{
		OpenWorks ();
		Run ("click KindButton", "click sarki");
		Transform[] songs = Commands.Find ("SongGrid").transform.Cast<Transform> ().ToArray ();
		Assert.Equal (new[] { "Rast Sarki" }, songs.Where (t => t.gameObject.activeSelf).Select (t => t.name));
		Assert.Equal ("Song", Get<UILabel> ("KindButton/Label").text);
		Assert.False (Commands.Find ("KindList").activeSelf);
		Run ("click KindButton", "click hepsi");
		Assert.Equal (3, songs.Count (t => t.gameObject.activeSelf));
		Run ("key escape", "click Examples", "wait 0.1");
		Assert.Equal (new[] { "Rast Scale" }, Commands.Find ("SongGrid").transform.Cast<Transform> ().Select (t => t.name));
	}

	[Fact]
	public void AMissingSongLeavesTheListAsItIs ()
	{
		// Only the list is served, so the list shows one entry named Lost while a request for its
		// song file gets the 404 error.
		Serve ("lessons.example/eserler.txt", "[{\"id\": \"x\", \"name\": \"Lost\", \"kind\": 1, \"video\": \"v\"}]");
		OpenWorks ();
		Assert.Contains ("Error:Song Load", Run ("click Lost", "wait 0.1"));
		Assert.True (Commands.Find ("DerslerList").activeSelf);
		Assert.False (Get<UIButton> ("Play").isEnabled);
	}
}
