// Stand-in for the cross-promotion server (www.promo.example) that RenmeTraCrosspromo asks at start:
// it offers its one banner unless the player's "seen" list already holds it, and serves banner images.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PromoServer
{
	public const string Host = "www.promo.example";
	public const string BannerId = "7";

	public static void Register()
	{
		StandInServers.Register(Host, Answer);
	}

	static string Answer(string url, Dictionary<string, string> form)
	{
		if (url.Contains("/images/banners/") && url.EndsWith(".png"))
			return "png";	// the engine gives a blank texture
		if (!url.Contains("banner_server.php"))
			return null;
		string accion;
		if (form == null || !form.TryGetValue("accion", out accion) || accion != "impresion")
			return "{\"codigo\":\"1\"}";
		string seen;
		if (form.TryGetValue("seen", out seen) && Array.IndexOf(seen.Split(','), BannerId) >= 0)
			return "{\"codigo\":\"0\"}";
		return "{\"codigo\":\"1\",\"id_banner\":\"" + BannerId + "\",\"titulo\":\"Another adventure\",\"descripcion\":\"Try our other game\"}";
	}
}
