// Stands in for the helper that keeps arrays in PlayerPrefs: only GetIntArray, reading the
// array as its numbers joined by commas under the key.
using UnityEngine;

public class ArrayPrefs {

	/// <summary>Gives size entries; those the key does not hold, or all where it is absent, are defaultValue.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int size){
		int[] values = new int[size];
		string[] stored = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(',') : new string[0];
		for(int i = 0; i < size; i++){
			values[i] = i < stored.Length ? int.Parse(stored[i]) : defaultValue;
		}
		return values;
	}
}
