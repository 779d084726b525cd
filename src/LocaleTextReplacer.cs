/*
 * On Awake, takes the text of the Text component on the same object as a lookup key, replaces it
 * with the localized literal, then applies the chosen case format. The parsed flag limits this to
 * once per component. textFormater is static and can be used alone; Normal, and any value without
 * a case, returns the text unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocaleTextReplacer : MonoBehaviour
{
    //Make it visible on the Unity interface
    public enum TextFormat
    {
       Normal,
       UpperCase,
       LowerCase,
       Capitalize,
       UpperCaseFirst,
    }

    private bool parsed;

    //Public variable for the interface
    public TextFormat format = TextFormat.Normal;

    void Awake()
    {
        if(parsed)
        {
            return;
        }

        parsed = true;

        Text currentText = gameObject.GetComponent<Text>();

        if (currentText != null)
        {
            // The text typed in the editor is the key and gets overwritten by the result, which is
            // why a second run is prevented.
            currentText.text = LocaleManager.getLiteral(currentText.text);
            currentText.text = textFormater(currentText.text, format);
        }
    }

    public static string textFormater(string text, TextFormat format){

        switch (format)
        {
            case TextFormat.UpperCase:
                text = text.ToUpperInvariant();
                break;
            case TextFormat.LowerCase:
                text = text.ToLowerInvariant();
                break;
            case TextFormat.Capitalize:
                text = text.ToLowerInvariant();
                // Lowercasing first matters because ToTitleCase leaves all-capital words as they
                // are; with it, "BOSS FIGHT" becomes "Boss Fight".
                text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);
                break;
            case TextFormat.UpperCaseFirst:
                // The length check keeps Substring(0,1) from throwing on an empty string; "hELLO"
                // becomes "Hello".
                if (text.Length > 0)
                {
	                //Pasamos todo a minuculas
	                text = text.ToLowerInvariant();

	                //Creamos una copia pasada a mayúscula
	                string firstLetter = text.Substring(0,1).ToUpperInvariant();

	                //Lo concatenamos al resto añadido a continuación
	                text = firstLetter + text.Substring(1);
                }
                break;

        }

        return text;
    }
}
