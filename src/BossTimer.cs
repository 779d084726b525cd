/*
 * Counts down the boss fight on screen. Enabling the object records the start time. Each frame it
 * shrinks the boss image fill and shows the remaining seconds. Under ten seconds a buzz plays once
 * and the image flashes. The object deactivates itself when time runs out or when stopTimer is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossTimer : MonoBehaviour
{
    public Image bossImage;
    public Image timerImage;
    public Text timerText;

    private bool startedSound = false;

    private float startTime;

    // Use this for initialization
    void OnEnable()
    {
        // The start time and sound flag are reset on every enable, so a reused timer restarts from
        // full.
        startTime = Time.time;
        startedSound = false;
        bossImage.fillAmount = 0;
        bossImage.color = new Color32 (255,255,255,255);
    }
    
    // Update is called once per frame
    void Update()
    {
        // Fill is the share of time left: with timeForBoss 30 and 12 s elapsed, 1 - 12/30 = 0.6.
        bossImage.fillAmount = 1 - ((Time.time - startTime)/GameController.instance.timeForBoss);
        double remaining_seconds = System.Math.Round(GameController.instance.timeForBoss - (Time.time - startTime), 2);
        if (remaining_seconds <= 10)
        {
            if (!startedSound)
            {
                SoundManager.playSound("buzzBoss");
                startedSound = true;
            }
            // Green and blue ping-pong together between 0 and 255, so the image flickers between
            // white and red.
            bossImage.color = new Color32(255, (byte)Mathf.PingPong(Time.time * 500, 255), (byte)Mathf.PingPong(Time.time * 500, 255), 255);
        }
        if (remaining_seconds < 0)
        {
            gameObject.SetActive(false);
        }
        timerText.text = remaining_seconds.ToString();
    }

    public void stopTimer()
    {
        gameObject.SetActive(false);
    }
}
