using System.Collections.Generic;

public static class CollectionExtensions {

	public static T GetRandom<T>(this T[] array) {
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

	/// <summary> Fisher-Yates shuffle in place. </summary>
	public static void Shuffle<T>(this T[] array) {
		for (int i = array.Length - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
	}

	/// <summary> Removes the item at index and returns it. </summary>
	public static T Pop<T>(this List<T> list, int index) {
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}

	public static T PopRandom<T>(this List<T> list) {
		return list.Pop(UnityEngine.Random.Range(0, list.Count));
	}
}
