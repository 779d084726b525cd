using System;
using System.Text;

/// <summary>
/// Reversible scrambling for PlayerPrefsEncrypted: the text's UTF-8 bytes XOR the key's bytes,
/// then Base64. The same text and key always give the same output, so it also serves as a key.
/// </summary>
public static class EncDec {

	public static string Encrypt(string text, string key) {
		return Convert.ToBase64String(xor(Encoding.UTF8.GetBytes(text), key));
	}

	public static string Decrypt(string text, string key) {
		return Encoding.UTF8.GetString(xor(Convert.FromBase64String(text), key));
	}

	static byte[] xor(byte[] data, string key) {
		byte[] k = Encoding.UTF8.GetBytes(key);
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++) {
			result[i] = (byte)(data[i] ^ k[i % k.Length]);
		}
		return result;
	}
}
