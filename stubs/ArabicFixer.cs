// Stand-in for the ArabicSupport plug-in: gives Arabic letters their joined presentation forms
// (isolated, final, initial, medial by their neighbours, lam-alef as one ligature) and reverses the
// line for left-to-right display. The letter table is built from Unicode's compatibility mappings.
using System;
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// Per letter: isolated, final, and for letters that also join to the left, initial and medial.
		static readonly Dictionary<string, List<char>> forms = BuildTable();

		static Dictionary<string, List<char>> BuildTable()
		{
			Dictionary<string, List<char>> table = new Dictionary<string, List<char>>();
			for (char c = '\uFE80'; c <= '\uFEFC'; c++)
			{
				string letter = c.ToString().Normalize(NormalizationForm.FormKC);
				if (letter == c.ToString()) continue;
				if (!table.ContainsKey(letter)) table[letter] = new List<char>();
				table[letter].Add(c);
			}
			return table;
		}

		static bool JoinsLeft(string letter) { return forms.TryGetValue(letter, out List<char> f) && f.Count == 4; }

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			StringBuilder text = new StringBuilder();
			foreach (char c in str)
				if (showTashkeel || c < '\u064B' || c > '\u0652') text.Append(c);
			List<char> output = new List<char>();
			for (int i = 0; i < text.Length; i++)
			{
				string letter = text[i].ToString();
				if (i + 1 < text.Length && forms.ContainsKey(letter + text[i + 1])) letter += text[++i];
				if (!forms.TryGetValue(letter, out List<char> f))
				{
					char c = text[i];
					output.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + '\u0660') : c);
					continue;
				}
				int start = i - letter.Length;
				bool joinsBefore = start >= 0 && JoinsLeft(text[start].ToString());
				bool joinsAfter = f.Count == 4 && i + 1 < text.Length && forms.ContainsKey(text[i + 1].ToString());
				int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
				output.Add(f[Math.Min(form, f.Count - 1)]);
			}
			output.Reverse();
			return new string(output.ToArray());
		}
	}
}
