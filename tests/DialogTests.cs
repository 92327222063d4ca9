/*
 * These tests feed ArticleText entries through ReadyStory into an NEnglishDialog scene and step
 * the engine frame by frame. WaitForFullText steps frames until the dialog waits for a tap, and
 * Tap sends OnClick followed by one frame. Lines reads the labels under LineRoot. The tests check
 * typing, wrapping into three lines, colour tag rewriting, font size and line spacing, shaking,
 * and clearing.
 */
using System.Linq;
using ScriptEngine;
using UnityEngine;
using Xunit;

public class DialogTests
{
	NEnglishDialog _dialog;

	void Play(params ArticleText[] articles)
	{
		_dialog = Scenes.Dialog();
		ReadyStory.Singleton().Ready(articles);
		Engine.Run(1);
	}

	void WaitForFullText()
	{
		// The 1000-frame cap keeps a dialog that never finishes from hanging the test; the
		// assertions that follow then fail instead.
		for (int i = 0; i < 1000 && !_dialog.IsWaitingTap; i++) Engine.Run(1);
	}

	void Tap()
	{
		_dialog.gameObject.SendMessage("OnClick");
		Engine.Run(1);
	}

	UILabel[] Lines()
	{
		return _dialog.transform.FindChild("LineRoot").GetComponentsInChildren<UILabel>();
	}

	string[] Texts()
	{
		return Lines().Select(l => l.text).ToArray();
	}

	[Fact]
	public void StoryTextsAreTypedWrappedColouredAndTheBoxHides()
	{
		Play(new ArticleText { Message = "The rain had not stopped for three days, and the old house creaked." },
			new ArticleText { Message = "He said: [COLOR #ff0000]you should not have come back here after all these long and quiet years[/COLOR] and left." });
		Engine.Run(20);
		Assert.True(_dialog.IsTyping);
		// After 20 frames only part of the first line is typed.
		Assert.InRange(Texts()[0].Length, 5, 20);
		WaitForFullText();
		// Text wraps at word breaks, and an unused third line stays empty.
		Assert.Equal(new[] { "The rain had not stopped for three days, and the old", "house creaked.", "" }, Texts());
		Tap();
		WaitForFullText();
		// [COLOR #ff0000]...[/COLOR] becomes [ff0000]...[-], and the colour is opened again at the
		// start of the second line because the coloured span crosses the break.
		Assert.Equal(new[] { "He said: [ff0000]you should not have come back here after all", "[ff0000]these long and quiet years[-] and left.", "" }, Texts());
		Tap();
		Engine.Run(1);
		Assert.False(_dialog.gameObject.activeSelf);
	}

	[Fact]
	public void TapWhileTypingShowsTheWholeTextThenGoesOn()
	{
		Play(new ArticleText { Message = "A first text that takes a while to type out on the line, and then some more words follow it." },
			new ArticleText { Message = "Second." });
		Engine.Run(5);
		// Tapping while text is still typing fills in all of it at once rather than moving to the
		// next text.
		Tap();
		Assert.True(_dialog.IsWaitingTap);
		Assert.Equal(new[] { "A first text that takes a while to type out on the", "line, and then some more words follow it.", "" }, Texts());
		Tap();
		Assert.True(_dialog.IsTyping);
	}

	[Fact]
	public void TheLastLineTakesWhatIsLeft()
	{
		// With 50 words, the first two lines take 10 words each and the last takes the remaining
		// 30 without wrapping.
		string words = string.Join(" ", Enumerable.Repeat("word", 50));
		Play(new ArticleText { Message = words });
		WaitForFullText();
		Assert.Equal(10, Texts()[0].Split(' ').Length);
		Assert.Equal(10, Texts()[1].Split(' ').Length);
		Assert.Equal(30, Texts()[2].Split(' ').Length);
	}

	[Fact]
	public void BigTypeIsSetAndDefaultTypeComesBack()
	{
		Play(new ArticleText { Message = "Big words now.", FontSize = FontSize.BIG }, new ArticleText { Message = "Small again." });
		WaitForFullText();
		Assert.Equal(new[] { 54, 54, 54 }, Lines().Select(l => l.fontSize));
		Assert.Equal(new[] { -35f, -63f, -91f }, Lines().Select(l => l.transform.localPosition.y));
		Assert.All(Lines(), l => Assert.Equal(0f, l.transform.localPosition.z));
		Tap();
		WaitForFullText();
		Assert.Equal(new[] { 34, 34, 34 }, Lines().Select(l => l.fontSize));
		Assert.Equal(new[] { -35f, -59f, -83f }, Lines().Select(l => l.transform.localPosition.y));
		Assert.All(Lines(), l => Assert.Equal(0f, l.transform.localPosition.z));
	}

	[Fact]
	public void ShakingMovesTheLinesAndReturnsThemToTheOrigin()
	{
		Play(new ArticleText { Message = "Shake!", IsVibrate = true });
		Transform lineRoot = _dialog.transform.FindChild("LineRoot");
		// Both start at 0, so the origin is always inside the recorded range.
		float min = 0f, max = 0f;
		for (int i = 0; i < 70; i++)
		{
			Engine.Run(1);
			min = System.Math.Min(min, lineRoot.localPosition.x);
			max = System.Math.Max(max, lineRoot.localPosition.x);
		}
		// Over 70 frames the line root swings more than 40 each way on x and then comes back to
		// zero.
		Assert.True(min < -40f && max > 40f);
		Assert.Equal(Vector3.zero, lineRoot.localPosition);
	}

	[Fact]
	public void ClearEmptiesTheLinesInTheStoryTextColour()
	{
		Play(new ArticleText { Message = "Some text." });
		WaitForFullText();
		// A first line turned black makes the colour reset done by Clear visible.
		Lines()[0].color = new Color(0f, 0f, 0f, 1f);
		_dialog.Clear();
		Assert.All(Lines(), l => Assert.Equal("", l.text));
		Assert.All(Lines(), l => Assert.Equal(VLSiteData.Site.StoryTextColor, l.color));
		// Clear also hides the ReadyDialog object.
		Assert.False(ReadyDialog.Singleton().gameObject.activeSelf);
	}
}
