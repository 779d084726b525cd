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

	// The game asks two things: the banner to show (a form post to banner_server.php) and its image.
	static string Answer(string url, Dictionary<string, string> form)
	{
		if (url.EndsWith(".png"))
			return "png";	// the engine gives a blank texture
		if (Array.IndexOf(form["seen"].Split(','), BannerId) >= 0)
			return "{\"codigo\":\"0\"}";
		return "{\"codigo\":\"1\",\"id_banner\":\"" + BannerId + "\",\"titulo\":\"Another adventure\",\"descripcion\":\"Try our other game\"}";
	}
}
