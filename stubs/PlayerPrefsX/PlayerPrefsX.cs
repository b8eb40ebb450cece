// A stand-in for PlayerPrefsX: vectors and rotations kept in PlayerPrefs as culture-invariant text.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	static void SetFloats(string key, params float[] v) {
		PlayerPrefs.SetString(key, string.Join(" ", v.Select(f => f.ToString(CultureInfo.InvariantCulture))));
	}

	static float[] GetFloats(string key, int count) {
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new float[count] : s.Split(' ').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
	}

	public static void SetVector3(string key, Vector3 v) {
		SetFloats(key, v.x, v.y, v.z);
	}

	public static Vector3 GetVector3(string key) {
		float[] f = GetFloats(key, 3);
		return new Vector3(f[0], f[1], f[2]);
	}

	public static void SetQuaternion(string key, Quaternion q) {
		SetFloats(key, q.x, q.y, q.z, q.w);
	}

	public static Quaternion GetQuaternion(string key) {
		float[] f = GetFloats(key, 4);
		return new Quaternion(f[0], f[1], f[2], f[3]);
	}
}
