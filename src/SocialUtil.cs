/// <summary>
/// Text helpers for names that come from the social servers.
/// </summary>
public static class SocialUtil {

	// Names arrive HTML-encoded (&amp;, &#39; ...).
	public static string DecodeHtmlChars(string text) {
		return System.Net.WebUtility.HtmlDecode(text);
	}
}
