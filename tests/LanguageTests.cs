/*
 * Checks the language layer. Dragging the options scroll picks a language from where it is
 * released, saves it under ChosenLanguage, and rewrites map texts and LanguageManager strings.
 * Arabic strings are compared after ArabicFixer shaping. Texts without an entry and a malformed
 * language file leave existing values in place.
 */
using System.IO;
using ArabicSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class LanguageTests : GameTest
{
	[Fact]
	public void LanguageScrollSwitchesTheMapTextsAndTheSavedChoice()
	{
		Save(2);
		OpenMap();
		map.menuMgr.ShowMenuOnTop(Menu("Options").GetComponent<Menu>());
		LanguageScroll languages = Menu("Options").GetComponentsInChildren<LanguageScroll>(true)[0];
		ScrollRect scroll = languages.GetComponent<ScrollRect>();
		Host.Seconds(3);
		// Three seconds after the menu opens, the scroll has settled at 0.25 and flag 2 is
		// inactive.
		Assert.Equal(0.25f, scroll.horizontalNormalizedPosition, 2);
		Assert.False(languages.flags[2].activeSelf);

		// Released at 0.6, the scroll chooses ar and settles at 0.75. Released at 0.4 below, it
		// chooses uk.
		scroll.horizontalNormalizedPosition = 0.6f;
		languages.OnBeginDrag(new PointerEventData());
		languages.OnEndDrag(new PointerEventData());
		Assert.Equal("ar", Prefs.GetString("ChosenLanguage"));
		Assert.Equal(ArabicFixer.Fix("العب", false, false), map.allTexts[0].text);
		Assert.Equal(ArabicFixer.Fix("مقص", false, false), LanguageManager.characterName[0]);
		Host.Seconds(3);
		Assert.Equal(0.75f, scroll.horizontalNormalizedPosition, 2);

		scroll.horizontalNormalizedPosition = 0.4f;
		// Only OnEndDrag is called this time, so the choice does not need a preceding OnBeginDrag.
		languages.OnEndDrag(new PointerEventData());
		Assert.Equal(("uk", "Play", "Level"), (Prefs.GetString("ChosenLanguage"), map.allTexts[0].text, LanguageManager.level));
		// Creating a LanguageManager from the prefab while ar is saved shows that it applies the
		// saved choice when it starts.
		Prefs.SetString("ChosenLanguage", "ar");
		Prefab("LanguageManager");
		Assert.Equal(ArabicFixer.Fix("المستوى", false, false), LanguageManager.level);
	}

	[Fact]
	public void ArabicFixerJoinsLettersByTheirNeighboursInDisplayOrder()
	{
		// Each expected value is compared code point by code point, including a word with a
		// diacritic and a lone letter.
		Assert.Equal("\uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("سلام", false, false));
		Assert.Equal("\uFE96\uFEF4\uFE91", ArabicFixer.Fix("بَيت", false, false));
		Assert.Equal("\uFE8F", ArabicFixer.Fix("ب", false, false));
	}

	[Fact]
	public void TextsWithoutAnEntryAndBrokenFilesLeaveWhatWasThere()
	{
		Prefab("LanguageManager");
		Text known = Make<Text>("PlayText"), unknown = Make<Text>("NoSuchText");
		unknown.text = "keep";
		LanguageManager.ChangeTexts(new[] { known, unknown });
		Assert.Equal(("Play", "keep"), (known.text, unknown.text));
		Assert.Contains(LanguageManager.GetHint(), LanguageManager.hints);

		// The malformed file goes under Resources beside the test binaries, named with
		// LanguageManager.path as a prefix. It is deleted in finally so that later tests never
		// load it.
		string broken = Path.Combine(System.AppContext.BaseDirectory, "Resources", LanguageManager.path + "zz.xml");
		File.WriteAllText(broken, "<texts><level>Broken</texts>");
		try
		{
			// The unclosed tag makes LoadLanguage return false, and both the saved preference and
			// chosenLanguage stay at uk.
			Assert.False(LanguageManager.LoadLanguage("zz"));
			Assert.Equal(("uk", "uk"), (Prefs.GetString("ChosenLanguage", "uk"), LanguageManager.chosenLanguage));
		}
		finally { File.Delete(broken); }
	}
}
