using UnityEngine;

/// <summary>
/// Stores values in PlayerPrefs with both the key and the value passed through EncDec under one
/// fixed key. Ints and bools are kept as text.
/// </summary>
public class PlayerPrefsEncrypted {

    private static string encryption_key = "ENCRYPTION_KEY_PLACEHOLDER";

    public static string GetString(string keyenc, string default_value)
    {

        string key = EncDec.Encrypt(keyenc, encryption_key);

        if (!PlayerPrefs.HasKey(key))
            return default_value;

        string saved_val = PlayerPrefs.GetString(key, default_value);
        // A stored value equal to the default text is returned as it is, without decrypting.
        if (saved_val == default_value)
            return saved_val;
        return EncDec.Decrypt(saved_val, encryption_key);

    }

    public static void SetString(string keyenc, string value)
    {
        string key = EncDec.Encrypt(keyenc, encryption_key);
        PlayerPrefs.SetString(key, EncDec.Encrypt(value, encryption_key));
        return;
    }

    public static int GetInt(string key, int default_value)
    {
        // The default travels as text, so a default of 0 becomes "0" and is parsed back.
        return int.Parse(GetString(key, "" + default_value));
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, "" + value);
        return;
    }

    public static bool GetBool(string key, bool default_value)
    {
        string val = GetString(key, "" + (default_value ? 1 : 0) + "");
        // Only the first character is read, because SetBool stores "1" or "0" followed by six
        // random digits.
        if (val.Substring(0, 1) == "1")
            return true;
        return false;
    }

    public static void SetBool(string key, bool value)
    {
        SetString(key, "" + (value ? 1 : 0) + "" + UnityEngine.Random.Range(100000, 999999));
        return;
    }

}
