using System;
using System.Collections.Generic;
using System.Collections;

public static class JSONPrinter {

	public static string Print(Dictionary<string, object> dictionary) {

		return Print(dictionary, string.Empty);
	}

	public static string Print(Dictionary<string, object> dictionary, string startGizmo) {
		
		string saveString = string.Empty;
		foreach (KeyValuePair<string, object> kvp in dictionary) {

			if (kvp.Value is Dictionary<string, object>) {
				
				saveString += startGizmo + " " + kvp.Key + " => dict(\n" + Print(kvp.Value as Dictionary<string,System.Object>, "\t" + startGizmo) + startGizmo + ")\n";
				
			} else if (kvp.Value is IList) {
				
				saveString += startGizmo + " " + kvp.Key + " => array(";
				IList list = kvp.Value as IList;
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
				saveString += startGizmo + " " + kvp.Key + " => " + kvp.Value + "\n"; 
			}
		}

		return saveString;
	}
}
