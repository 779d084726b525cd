/*
 * Asks a server for one cross-promotion banner, downloads its image and shows it in a panel,
 * limiting how often that happens. Start posts the request; a banner never clicked before that
 * also passes both time caps has its image fetched, and the panel opens once the image arrives,
 * either automatically or through showPanel. Closing with OK or Cancel stores the time it was
 * seen, and OK also records the banner as clicked, all in PlayerPrefs, which the next session's
 * checks read back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System;

public class RenmeTraCrosspromo : MonoBehaviour
{
    public int gameID;
    public static string PLATFORM = "android";


    [HideInInspector]
    public bool isReadyToShow;

    public Image promoImage;
    public GameObject promoPanel;
    public static RenmeTraCrosspromo Instance;

    private string id_banner;
    private string titulo;
    private string descripcion;

    private DateTime install_start_time;

    public bool show_auto = true;
    public int hour_cap = 2;
    public int first_session_hours_cap = 2;

    void Awake()
    {
        // A second copy, such as one from reloading the scene that holds this object, destroys
        // itself so Instance keeps pointing at the first.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);

        // The first run stores its own start time and later runs parse it back, so FirstSessionCap
        // always measures from that first run.
        string dateString = PlayerPrefs.GetString("first_install_time", String.Empty);

        if (dateString == String.Empty)
        {
            install_start_time = DateTime.Now;
            PlayerPrefs.SetString("first_install_time", install_start_time.ToString("yyyy/MM/dd HH:mm:ss"));
        }
        else
        {
            install_start_time = DateTime.Parse(dateString);
        }
    }

    // Use this for initialization
    void Start()
    {
        preloadPromo();
    }

    // Update is called once per frame
    void Update()
    {
        // The Escape key closes an open panel the same way Cancel does, so it also counts as seen.
        if (promoPanel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            buttonCancelClicked();
        }
    }


    void preloadPromo()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("id_producto", gameID.ToString());
        parameters.Add("accion", "impresion");
        parameters.Add("platform", PLATFORM);
        parameters.Add("version", "2");
        parameters.Add("lang", Application.systemLanguage.ToString());
        // Comma-separated ids of banners clicked earlier, built in buttonOKClicked, sent so the
        // server can leave them out.
        parameters.Add("seen", PlayerPrefs.GetString("CrossPromoBannersSeen", String.Empty));

        

        God.connection.postUrl("http://www.promo.example/banner_server.php", parameters, delegate (string text, bool success)
        {
            try {
                bool valid = false;
                Dictionary<string, object> dic = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode(text, ref valid);

                if (valid)
                {
                    // Only code "1" carries a banner; any other code, or invalid JSON, loads
                    // nothing and the panel never becomes ready.
                    if (dic["codigo"].ToString() == "1")
                    {
                        id_banner = dic["id_banner"].ToString();
                        titulo = dic["titulo"].ToString();
                        descripcion = dic["descripcion"].ToString();

                        int shown = PlayerPrefs.GetInt("CrossPromoShown" + id_banner, 0);

                        // A banner already clicked, or one arriving inside a time cap, is dropped
                        // by clearing id_banner.
                        if (shown == 0 && CanSeePromoTimeRestriction())
                        {
                            StartCoroutine(fetchImageAsyncTask("http://www.promo.example/images/banners/banner" + id_banner + ".png"));
                        }
                        else
                        {
                            id_banner = String.Empty;
                        }
                    }
                }
            } catch (Exception)
            {
                // A missing key or a response that is not a dictionary ends here and drops the
                // banner the same way.
                id_banner = String.Empty;
            }
        });
    }

    IEnumerator fetchImageAsyncTask(string url)
    {
        WWW connector = new WWW(url);

        yield return connector;

        // On a download error no sprite is built and isReadyToShow stays false, so showPanel does
        // nothing.
        bool success = String.IsNullOrEmpty(connector.error);
        Texture2D tex = null;
        if (success)
        {
            tex = connector.texture;
            
            promoImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128);
            isReadyToShow = true;
            if (show_auto)
            {
                showPanel();
            }
        }

        connector.Dispose();
    }

    public void showPanel()
    {
        if (isReadyToShow)
        {
            promoPanel.SetActive(true);
        }
    }

    public void buttonOKClicked()
    {
        Application.OpenURL("http://www.promo.example/banner_server.php?id_producto=" + gameID + "&accion=click&id_banner=" + id_banner + "&platform=" + PLATFORM);
        // Marks this banner as clicked, so preloadPromo skips it from now on.
        PlayerPrefs.SetInt("CrossPromoShown" + id_banner, 1);
        PlayerPrefs.Save();

        String banners_seen = PlayerPrefs.GetString("CrossPromoBannersSeen", String.Empty);
    
        // A comma is added only when the list already has entries: "" becomes "7", then "7,9".
        if (banners_seen != String.Empty)
        {
            banners_seen += ",";
        }

        banners_seen += String.Empty + id_banner;

        PlayerPrefs.SetString("CrossPromoBannersSeen", banners_seen);


        id_banner = String.Empty;
        promoPanel.SetActive(false);
        isReadyToShow = false;
        RegisterPromoSeen();


    }

    public void buttonCancelClicked()
    {
        promoPanel.SetActive(false);
        isReadyToShow = false;
        RegisterPromoSeen();
    }

    /// <summary>
    /// The stored time is the starting point for hour_cap in CanSeePromoTimeRestriction.
    /// </summary>
    public void RegisterPromoSeen()
    {
        PlayerPrefs.SetString("CrossPromoShown-lasttime", DateTime.Now.ToString());
    }

    /// <summary>
    /// True once at least first_session_hours_cap hours have passed since the first run: with a cap
    /// of 2 and 90 minutes elapsed, 90 &gt;= 120 fails.
    /// </summary>
    public bool FirstSessionCap()
    {
        return Mathf.Abs((int)DateTime.Now.Subtract(install_start_time).TotalMinutes) >= first_session_hours_cap * 60;        
    }

    /// <summary>
    /// With no recorded sighting only the first-run cap applies; otherwise more than hour_cap hours
    /// must have passed since the last close, e.g. 121 minutes against a cap of 2 passes because
    /// 121 &gt; 120.
    /// </summary>
    public bool CanSeePromoTimeRestriction()
    {
        String last_time = PlayerPrefs.GetString("CrossPromoShown-lasttime", String.Empty);

        if (string.IsNullOrEmpty(last_time))
        {
            return FirstSessionCap();
        }

        int minutes_since = Mathf.Abs((int)DateTime.Now.Subtract(DateTime.Parse(last_time)).TotalMinutes);
        return minutes_since > hour_cap * 60 && FirstSessionCap();
    }
}
