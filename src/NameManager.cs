using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;

public static class NameManager {
    private static string[] baseNames;
	private static string[] xxDecorators = new string[]{"xXx", "Xx", "xX", "x", "X"};
	private static string[] ooDecorators = new string[]{"oOo", "Oo", "oO", "o", "O"};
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
		string rName;
		Queue<string> lastNames;
		string word;
        do {
			lastNames = lastUsedNames;
    	    word = baseNames.GetRandom<string>();
	   	    rName = word;
        } while (lastNames.Contains(word) && lastUsedNames.Count < baseNames.Length);
        
   	    lastUsedNames.Enqueue(rName);
   	    if (lastUsedNames.Count > 5) {
   	    	lastUsedNames.Dequeue();
   	    }
		
   	    return DecorateName(rName);
    }
    
    public static string DecorateName(string name) {
		StringBuilder text = new StringBuilder();
		if (UnityEngine.Random.Range(0, 10) == 0) {
			char[] chars = name.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				if (UnityEngine.Random.Range(0, 2) == 0) {
					text.Append(char.ToUpper(chars[i]));
				} else {
					text.Append(chars[i]);
				}
			}
		} else if (UnityEngine.Random.Range(0, 3) == 0) {
			text.Append(name);
			if (UnityEngine.Random.Range(0, 2) == 0) {
				text[0] = char.ToUpper(text[0]);
			} else {
				text[text.Length - 1] = char.ToUpper(text[text.Length - 1]);
			}
		} else {
			text.Append(name);
		}
		
		if (UnityEngine.Random.Range(0, 8) == 0) {
			text.Append(UnityEngine.Random.Range(1, 2014));
		}
		
		if (UnityEngine.Random.Range(0, 10) == 0) {
			string decorator;
			if (UnityEngine.Random.Range(0, 4) == 0) {
				decorator = ooDecorators.GetRandom<string>();
			} else {
				decorator = xxDecorators.GetRandom<string>();
			}
			return text.Insert(0, decorator).Append(decorator).ToString();
		}
		return text.ToString();
	}
}
