/*
 * Produces opponent display names. Init must run first: it loads the base names, one per line,
 * from a text resource. GetRandomName picks a base name while avoiding recent picks, then passes
 * it through DecorateName, which randomly changes its case and may add a number and a matching
 * pair of symbols.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;

public static class NameManager {
    private static string[] baseNames;
	private static string[] xxDecorators = new string[]{"xXx", "Xx", "xX", "x", "X"};
	private static string[] ooDecorators = new string[]{"oOo", "Oo", "oO", "o", "O"};
	/// <summary>
	/// Holds at most the five most recent picks.
	/// </summary>
	private static Queue<string> lastUsedNames = new Queue<string>();
    
	public static void Init () {
        baseNames = ((TextAsset)Resources.Load("Common/Text/names")).text.Split(new char[] {'\n'});
    }
    
	public static string[] GetRandomNames (int count) {
        string[] names = new string[count];
        for (int i = 0; i < count; i++) {
            names[i] = GetRandomName();
        }
        return names;
    }
    
    public static string GetRandomName () {
		string word;
        do {
    	    word = baseNames.GetRandom<string>();
        } while (lastUsedNames.Contains(word) && lastUsedNames.Count < baseNames.Length);
        
   	    lastUsedNames.Enqueue(word);
   	    if (lastUsedNames.Count > 5) {
   	    	lastUsedNames.Dequeue();
   	    }
		
   	    return DecorateName(word);
    }
    
    public static string DecorateName(string name) {
		StringBuilder decorated = new StringBuilder();
		// Random case for each letter 10% of the time; otherwise one capital letter at the start
		// or end 30% of the time (0.9 × 1/3); otherwise the name is left unchanged (60%).
		if (UnityEngine.Random.Range(0, 10) == 0) {
			char[] chars = name.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				if (UnityEngine.Random.Range(0, 2) == 0) {
					decorated.Append(char.ToUpper(chars[i]));
				} else {
					decorated.Append(chars[i]);
				}
			}
		} else if (UnityEngine.Random.Range(0, 3) == 0) {
			decorated.Append(name);
			if (UnityEngine.Random.Range(0, 2) == 0) {
				decorated[0] = char.ToUpper(decorated[0]);
			} else {
				decorated[decorated.Length - 1] = char.ToUpper(decorated[decorated.Length - 1]);
			}
		} else {
			decorated.Append(name);
		}
		
		if (UnityEngine.Random.Range(0, 8) == 0) {
			// The integer Range excludes its upper bound, so the appended number is 1 to 2013.
			decorated.Append(UnityEngine.Random.Range(1, 2014));
		}
		
		// 10% of the time, the same decorator wraps both ends. It comes from the o set one time in
		// four and from the x set otherwise.
		if (UnityEngine.Random.Range(0, 10) == 0) {
			string decorator;
			if (UnityEngine.Random.Range(0, 4) == 0) {
				decorator = ooDecorators.GetRandom<string>();
			} else {
				decorator = xxDecorators.GetRandom<string>();
			}
			return decorated.Insert(0, decorator).Append(decorator).ToString();
		}
		return decorated.ToString();
	}
}
