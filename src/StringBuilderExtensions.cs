using System.Collections.Generic;
using System.Text;

public static class StringBuilderExtensions {

	/// <summary> Appends the items with the separator between them (none after the last). </summary>
	public static StringBuilder AppendCollection<T>(this StringBuilder sb, IEnumerable<T> items, char separator = ',') {
		bool first = true;
		foreach (T item in items) {
			if (!first) {
				sb.Append(separator);
			}
			sb.Append(item);
			first = false;
		}
		return sb;
	}

	/// <summary> Removes the last character, if any. </summary>
	public static StringBuilder RemoveLast(this StringBuilder sb) {
		if (sb.Length > 0) {
			sb.Length--;
		}
		return sb;
	}
}
