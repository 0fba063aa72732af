/*
 * Loads a language's UI strings from an XML text asset under Resources and applies them to Text
 * components, choosing a font by language code. Awake loads three fonts, creates the hint and help
 * lists, reads the saved language code and calls LoadLanguage. LoadLanguage fills the static
 * texts, hints, help, characterName and level fields, and ChangeTexts then looks up texts by each
 * Text's GameObject name. All state is static, so every scene reads the last loaded language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using System.Xml;

public class LanguageManager : MonoBehaviour {

	public static LanguageManager activeObject;
	/// <summary>
	/// Default names are used until a loaded file supplies a characters element, which replaces the
	/// whole array.
	/// </summary>
	public static string[] characterName = {"Scissors", "Mannequin", "Mirror", "Spool", "Hanger", "Needle", "Pin cushion", "Bow", "Fabric", "Tape measure", "Sewing machine", "Thimble", "Zipper", "Safety pin", "Iron"};
	public static List<string> hints;
	public static Dictionary<string, string> texts;

	public static string chosenLanguage;
	public static string level = "Level";
	public static List<string> help;

	/// <summary>
	/// Prefix for Resources paths; lang "ko" yields "Langs/Buttons_ko".
	/// </summary>
	public static string path = "Langs/Buttons_";

	public static UnityEngine.Font defaultFont, koreanFont, callBackFont;

	void Awake(){
		// Each load uses "as Font", so a missing or differently typed asset leaves that font null.
		koreanFont = Resources.Load("hline") as Font;
		defaultFont = Resources.Load("GROBOLD") as Font;
		callBackFont = Resources.Load("ArialPitanja") as Font;
		activeObject = this;
		name = GetType().ToString();
		DontDestroyOnLoad(gameObject);
		// The lists must exist before LoadLanguage runs, because it clears them rather than
		// creating them.
		hints = new List<string>();
		help = new List<string>();
		// Falls back to "uk" when no language has been saved.
		chosenLanguage = PreviewLabs.PlayerPrefs.GetString("ChosenLanguage", "uk");
		if (!LoadLanguage(chosenLanguage)) {
			Debug.Log("Nije ucitao dictionary!");
		}
	}

	/// <summary>
	/// Only tests whether an asset exists at the path; it does not parse it.
	/// </summary>
	public static bool CheckLanguage(string lang){
		if (Resources.Load(path + lang) != null) {
			return true;
		}
		return false;
	}

	public static void ChangeTexts(UnityEngine.UI.Text[] allTexts) {
		for(int i = 0; i < allTexts.Length; i++) {
			// Each Text gets its own try. A name missing from texts throws KeyNotFoundException,
			// which is logged, and the loop moves on, leaving that Text's text and font unchanged.
			try {
				allTexts[i].text = texts[allTexts[i].name];
				// Korean gets its own font, the listed codes share callBackFont, and every other
				// code uses defaultFont.
				if (chosenLanguage == "ko")
				{
					allTexts[i].font = koreanFont;
				} else if (chosenLanguage == "rs" || 
				           chosenLanguage == "ru" || 
				           chosenLanguage == "zh" || 
				           chosenLanguage == "jp" || 
				           chosenLanguage == "gr" ||
				           chosenLanguage == "ar" ||
				           chosenLanguage == "pl" ||
				           chosenLanguage == "tr")
				{
					allTexts[i].font = callBackFont;
				}
				else
				{
					allTexts[i].font = defaultFont;
				}
			}
			catch {
				Debug.Log("Nema teksta za " + allTexts[i].name);
			}
		}
    }

	public static bool LoadLanguage(string lang) {
		try {
			// Only XmlException is caught below. If no asset exists at the path, the null
			// textAsset throws an exception that reaches the caller.
			TextAsset textAsset = (TextAsset)Resources.Load(path + lang);
			XmlReader reader = XmlReader.Create(new System.IO.StringReader(textAsset.text));
			Debug.Log("LAN "+lang);
			reader.MoveToContent();
			// texts is replaced and the lists are cleared before parsing, so a parse error partway
			// leaves partial data while chosenLanguage keeps its old value. characterName and
			// level change only when the file has those elements.
			texts = new Dictionary<string, string>();
			hints.Clear();
			help.Clear();
			while (reader.Read ()) {
				if (reader.NodeType == XmlNodeType.Element) {
					string name = reader.Name;
					// Steps from the element to its content, so reader.Value holds the element's
					// text.
					reader.Read();
					if(name == "characters")
					{
						// Names are separated by '|'; for example, "A|B|C" gives three names.
						string[] list = reader.Value.Split('|');
						if(lang=="ar"){
							for(int i=0;i<list.Length;i++){
								list[i] = ArabicSupport.ArabicFixer.Fix(list[i], false, false);
							}
						}
						characterName = list;
					}
					else if(name == "level")
					{
						string txt = reader.Value;
						if(lang=="ar"){
							txt = ArabicSupport.ArabicFixer.Fix(txt, false, false);							
						}
						level = txt;
					}
					else if (name == "hints")
					{
						string txt = reader.Value;
						// Keeps only the part before the first '|', so "Tip one|Tip two" adds "Tip
						// one". Each hints element adds one entry.
						if(txt.Contains("|"))
						{
							txt = txt.Split('|')[0];
						}
						if(lang=="ar"){
							txt = ArabicSupport.ArabicFixer.Fix(txt, false, false);							
						}
						hints.Add(txt);
					}
					else if (name == "help")
					{
						string txt = reader.Value;
						if(txt.Contains("|"))
						{
							txt = txt.Split('|')[0];
						}
						if(lang=="ar"){
							txt = ArabicSupport.ArabicFixer.Fix(txt, false, false);							
						}
						help.Add(txt);
					}
					else
					{
						try {
							string txt = reader.Value;
							
							if(lang=="ar"){
								txt = ArabicSupport.ArabicFixer.Fix(txt, false, false);							
							}
							// A repeated element name makes Add throw; the catch logs it and the
							// first value stays.
							texts.Add(name, txt);
						}
						catch {
							Debug.Log("Elemenat " + name + " vec postoji.");
						}
					}
				}
			}
			// Reached only after the whole file parses. The saved code is what Awake reads on the
			// next start.
			chosenLanguage = lang;
			PreviewLabs.PlayerPrefs.SetString("ChosenLanguage",lang);
			ProfileManager.SaveAtEndOfFrame();
		} catch (XmlException ex) {
			Debug.Log(ex.ToString());
			return false;
		}
		return true;
	}

	public static string GetHint() {
		// Integer Range excludes the upper bound, so rnd runs from 0 to Count-1. With no hints it
		// returns 0 and the indexer throws.
		int rnd = UnityEngine.Random.Range(0, hints.Count);
		return hints[rnd];
	}

}
