/*
 * Passes int reads and writes through to PlayerPrefs; PrefVal caches one key, writes each set at
 * once, and keeps the loaded value for hasChanged.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs access, and PrefVal: a stored int with a confirmed copy kept beside it under key + "_c".
/// </summary>
public class MyPrefs {
	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static PrefVal GetVal(string key, int defaultValue) {
		return new PrefVal(key, defaultValue);
	}

	public class PrefVal {
		string key;
		int value;
		int readValue;

		public PrefVal(string key, int defaultValue) {
			this.key = key;
			value = readValue = GetInt(key, defaultValue);
		}

		public int get() {
			return value;
		}

		public void set(int v) {
			value = v;
			SetInt(key, v);
		}

		/// <summary>
		/// ORs the mask in and stores the result: a stored 5 with mask 2 becomes 7, and a bit
		/// already set stays set.
		/// </summary>
		public void sum(int mask) {
			set(value | mask);
		}

		public bool hasChanged() {
			return value != readValue;
		}

		public int getConfirmed() {
			return GetInt(key + "_c", 0);
		}

		public void confirm() {
			confirm(value);
		}

		public void confirm(int v) {
			SetInt(key + "_c", v);
		}

		/// <summary>
		/// A key never confirmed reads as 0, so a value of 0 counts as confirmed before confirm is
		/// ever called.
		/// </summary>
		public bool isConfirmed() {
			return getConfirmed() == value;
		}
	}
}
