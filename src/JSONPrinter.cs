/*
 * Renders a string-keyed dictionary as indented "key => value" lines for display. The output is
 * not JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public static class JSONPrinter {

	public static string Print(Dictionary<string, object> dictionary) {

		return Print(dictionary, string.Empty);
	}

	public static string Print(Dictionary<string, object> dictionary, string indent) {
		
		string saveString = string.Empty;
		foreach (KeyValuePair<string, object> kvp in dictionary) {

			// Only values of the exact type Dictionary<string, object> recurse, each nested level
			// adding a tab. Other dictionaries print through ToString.
			if (kvp.Value is Dictionary<string, object>) {
				
				saveString += indent + " " + kvp.Key + " => dict(\n" + Print(kvp.Value as Dictionary<string,System.Object>, "\t" + indent) + indent + ")\n";
				
			} else if (kvp.Value is IList) {
				
				saveString += indent + " " + kvp.Key + " => array(";
				IList list = kvp.Value as IList;
				// List items are joined with commas on one line using their ToString. For example,
				// {"a":1,"b":[1,2]} prints " a => 1" and " b => array(1,2)".
				if (list.Count > 0) {
					for (int i = 0 ; i < list.Count - 1; ++i) {
						saveString += list[i] + ",";
					}
					saveString += list[list.Count - 1] + ")" + "\n";
				}
				else {
					saveString += ")" + "\n";
				}
				
			} else {
				saveString += indent + " " + kvp.Key + " => " + kvp.Value + "\n"; 
			}
		}

		return saveString;
	}
}
