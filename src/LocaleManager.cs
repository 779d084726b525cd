using UnityEngine;
using System.Collections.Generic;

public class LocaleManager {
    //localization
    private const string default_locale = "ES";
    private static Dictionary<string, string> locale;
    public static Dictionary<string, string>.KeyCollection Keys
    {
        get { return locale.Keys; }
    }
    public static string mile_separator = ",";
    public static string decimal_separator = ".";
    public static bool isSimbolic = false; //if the language is written with non-latin symbols
    private static bool localLanguageLoaded = false;
    public static bool isTestMode=false;
    public static string currentLanguage = string.Empty;

    private static bool isInitialized = false;

    public static void loadCurrentLocale() {
        
        if (localLanguageLoaded)
            return;
        localLanguageLoaded = true;

        if (Application.systemLanguage == SystemLanguage.English) {
            mile_separator = ",";
            decimal_separator = ".";
            isSimbolic = false;
            loadLocale("en");
        } else if (Application.systemLanguage == SystemLanguage.Catalan
        ) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("ca");
        } else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("es");
        }        
        else if (Application.systemLanguage == SystemLanguage.French) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("fr");
        } else if (Application.systemLanguage == SystemLanguage.Portuguese) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("pt");
        } else if (Application.systemLanguage == SystemLanguage.Italian) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("it");
        } else if (Application.systemLanguage == SystemLanguage.German) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = false;
            loadLocale("de");
        } else if (Application.systemLanguage == SystemLanguage.Arabic) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = true;
            loadLocale("ar");
        } else if (Application.systemLanguage == SystemLanguage.Chinese) {            
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = true;
            string loc = "cs"; //simplified
#if UNITY_ANDROID && !UNITY_EDITOR
            // Only an Android device answers the Java bridge; elsewhere simplified stays.
            AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject locale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
            string language = locale.Call<string>("getLanguage");
            string country = locale.Call<string>("getCountry").ToLower();
            if (country == "cn" || country=="sg")
            {
                loc = "cs";
            }else
            {
                loc = "ct";
            }
#endif
            loadLocale(loc);
        } else if (Application.systemLanguage == SystemLanguage.Japanese) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = true;
            loadLocale("jp");
        } else if (Application.systemLanguage == SystemLanguage.Korean) {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = true;
            loadLocale("kr");
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            mile_separator = ".";
            decimal_separator = ",";
            isSimbolic = true;
            loadLocale("ru");
        }
        else {
            mile_separator = ".";
            decimal_separator = ",";
            loadLocale(default_locale);
		}
        
	}

    public static string formatNumber(int number) {
        string[] parts = number.ToString().Split(".,".ToCharArray());
        
        string numPart = parts[0];
        string formattedNum = string.Empty;
        for (int i = numPart.Length - 1; i >= 0; i--) {
            if ((numPart.Length - i - 1) % 3 == 0 && numPart.Length - i - 1 > 0 && numPart[i] != '-') {
                formattedNum = mile_separator + formattedNum;
            }
            formattedNum = numPart[i] + formattedNum;
        }
        if (parts.Length > 1) {
            formattedNum =formattedNum + decimal_separator + parts[1];
        }
        return formattedNum;
    }

    public static string unsuportedLocale(string locale_name) {
        if (locale_name == "CA") {
            return default_locale;
        }else {
            return default_locale;
        }
    }

    public static void loadLocale(string locale_name) {
        TextAsset localesAsset = (TextAsset)Resources.Load("locales/locales");
        if (localesAsset == null) {
            return;
        }
        var originalLines = localesAsset.text.Split('\n');
        int ln = 0;
        string[] words = originalLines[ln].Trim("\r\t\n".ToCharArray()).Split("\t".ToCharArray()); // los resultados estÃ¡n separados por tabulador.
        int keyIndex = 0;
        int langIndex = 0;
        List<string> availableLocales = new List<string>(words);
        if (!availableLocales.Contains(locale_name.ToUpper())) { // unsuported locale
            locale_name = unsuportedLocale(locale_name.ToUpper());
        }else {
            locale_name = locale_name.ToUpper();
        }
        for (int w = 0; w < words.Length; w++) {
            if (words[w] == "KEY") {
                keyIndex = w;
            }else if (words[w] == locale_name) {
                    langIndex = w;
            }
        }
        locale = new Dictionary<string, string>();
        for (ln = 1; ln < originalLines.Length; ln++) {
            string[] row = originalLines[ln].Trim("\r\n".ToCharArray()).Split("\t".ToCharArray()); // los resultados estÃ¡n separados por tabulador.
            if (!string.IsNullOrEmpty(row[keyIndex]) && !locale.ContainsKey(row[keyIndex])) {
                locale.Add(row[keyIndex], row[langIndex].Replace("\\n","\n"));
            }
        }
        isInitialized = true;
    }

    public static string getLiteral(string key, string lab1, string val1) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(lab1, val1);
        return getLiteral(key, dic);
    }

    public static string getLiteral(string key, string lab1, string val1, string lab2, string val2) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(lab1, val1);
        dic.Add(lab2, val2);
        return getLiteral(key, dic);
    }

    public static string getLiteral(string key, string lab1, string val1, string lab2, string val2, string lab3, string val3) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(lab1, val1);
        dic.Add(lab2, val2);
        dic.Add(lab3, val3);
        return getLiteral(key, dic);
    }
    public static string getLiteral(string key) {
        return getLiteral(key, null);
    }

    public static string getLiteral(string key, Dictionary<string, string> labels) {
        if (!isInitialized) {
            loadCurrentLocale();
        }
        if (locale == null || locale.Count < 1) {
            loadCurrentLocale();
        }
        if (locale == null || key == null || !locale.ContainsKey(key)) {
            if (isTestMode) Debug.Log("Missing text: " + key);
            return key;
        }
        string _ret = locale[key].ToString();
        if (_ret == null) {
            _ret = key;
            if (isTestMode) Debug.Log("Missing text: " + key);
        }
        if (labels != null) {
            foreach (string _key in labels.Keys) {
                _ret = _ret.Replace("[" + _key + "]", labels[_key]);
            }
        }
        return _ret;
    }
}
