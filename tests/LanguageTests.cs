using System.Reflection;
using UnityEngine;
using Xunit;

// Texts come from locales/locales: English on an English system, else Spanish.
// LocaleManager keeps its language for the process, so each start here forgets it first.
public class LanguageTests : GameTest
{
	readonly SystemLanguage system = Application.systemLanguage;

	static void StartIn(SystemLanguage language)
	{
		Application.systemLanguage = language;
		foreach (string flag in new[] { "localLanguageLoaded", "isInitialized" }) {
			typeof(LocaleManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}
	}

	[Theory]
	[InlineData(SystemLanguage.English, "Entering")]
	[InlineData(SystemLanguage.Spanish, "Entrando en")]
	[InlineData(SystemLanguage.French, "Entrando en")]
	public void TextsAreEnglishOnAnEnglishSystemElseSpanish(SystemLanguage language, string sign)
	{
		StartIn(language);
		Start();
		Run("wait 3");
		Assert.Contains("cartellText: " + sign, Commands.Screen());
	}

	public override void Dispose()
	{
		StartIn(system);
		base.Dispose();
	}
}
