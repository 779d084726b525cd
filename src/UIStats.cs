/*
 * Fills the stats popup with current and cumulative figures from statsController, each formatted
 * by NumberConvertor.formatNumber, and pauses the game while it is open. ShowStats stops time,
 * activates the panel, refreshes it and plays the entry animation; HideStats closes it and resumes
 * time when no other popup needs the pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStats : MonoBehaviour
{
    public Animator animStats;
    [Header("Current")]
    public Text heroLevels;
    public Text mercLevels;
    public Text heroDps;
    public Text mercDps;
    public Text[] criticalChance;
    public Text[] criticalDamage;

    [Header("Cumulative")]
    public Text tapCount;
    public Text damageDone;
    public Text enemiesKilled;
    public Text bossesKilled;
    public Text coinsCollected;
    public Text highestLevel;
    public Text score;
    public Text prestigeCount;
    public Text shardsCollected;


    public void updateData()
    {
        heroLevels.text = NumberConvertor.formatNumber(GameController.instance.statsController.heroLevels);
        mercLevels.text = NumberConvertor.formatNumber(GameController.instance.statsController.mercLevels);
        heroDps.text = NumberConvertor.formatNumber(GameController.instance.statsController.heroDps);
        mercDps.text = NumberConvertor.formatNumber(GameController.instance.statsController.mercDps);

        // criticalDamage and both stats arrays need at least as many entries as criticalChance,
        // which sets the loop length.
        for (int i = 0; i < criticalChance.Length; i++)
        {
            criticalChance[i].text = NumberConvertor.formatNumber(GameController.instance.statsController.criticalChance[i]) + "%";
            criticalDamage[i].text = NumberConvertor.formatNumber(GameController.instance.statsController.criticalDamage[i]) + "%";
        }


        tapCount.text = NumberConvertor.formatNumber(GameController.instance.statsController.tapCount);
        damageDone.text = NumberConvertor.formatNumber(GameController.instance.statsController.damageDone);
        enemiesKilled.text = NumberConvertor.formatNumber(GameController.instance.statsController.enemiesKilled);
        bossesKilled.text = NumberConvertor.formatNumber(GameController.instance.statsController.bossesKilled);
        coinsCollected.text = NumberConvertor.formatNumber(GameController.instance.statsController.coinsCollected);
        highestLevel.text = NumberConvertor.formatNumber(GameController.instance.statsController.highestLevel);
        prestigeCount.text = NumberConvertor.formatNumber(GameController.instance.statsController.prestigeCount);
        shardsCollected.text = NumberConvertor.formatNumber(GameController.instance.statsController.shardsCollected);
        // The score comes from RankingPoints on GameController rather than from statsController.
        score.text = NumberConvertor.formatNumber(GameController.instance.RankingPoints);
    }



    public void HideStats()
    {

        // Time resumes only when the options popup is not open, so closing stats over it keeps the
        // game paused.
        if (!God.instance.ui.uiPopups.uiOptions.gameObject.activeSelf)
        {
            Time.timeScale = 1f;
        }

        gameObject.SetActive(false);
        animStats.Play("idle");
    }

    public void ShowStats()
    {
        // Time is frozen while the popup is up; HideStats restores it.
        Time.timeScale = 0f;
        gameObject.SetActive(true);
        updateData();
        animStats.Play("PopupIn");
    }
}
