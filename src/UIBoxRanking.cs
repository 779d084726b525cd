/*
 * Fills one leaderboard row with name, score, rank and league medal. It shows a laurel for ranks
 * that come first, second or third within a league-sized block.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBoxRanking : MonoBehaviour
{
    public Text position;
    public Text nombre;
    public Text points;
    public Image medalIcon;
    public GameObject laurelFullIcon;
    public GameObject laurelHalfIcon;
    public GameObject laurelSmallIcon;

    public void Init(string name, string score, string rank, Sprite leagueSprite)
    {
        this.nombre.text = name;
        this.points.text = score;
        this.position.text = rank;

        // float.Parse uses the current culture and throws if rank is not a number.
        var rankValue = float.Parse(rank);

        float bronze = GameController.instance.bronzeRank;
        float silver = GameController.instance.silverRank;
        float gold = GameController.instance.goldRank;
        float master = GameController.instance.masterRank;

        // Laurels are cleared first so only the one matching this rank is shown.
        laurelFullIcon.SetActive(false);
        laurelHalfIcon.SetActive(false);
        laurelSmallIcon.SetActive(false);

        // top3
        if (rankValue % bronze == 1 || rankValue % silver == 1 || rankValue % gold == 1 || rankValue % master == 1)
        {
        	// Ranks are tested modulo each league size: with bronze 100, rank 101 gives 1 for the
        	// full laurel and rank 102 gives 2 for the half one.
        	laurelFullIcon.SetActive(true);
        }
        if (rankValue % bronze == 2 || rankValue % silver == 2 || rankValue % gold == 2 || rankValue % master == 2)
        {
        	laurelHalfIcon.SetActive(true);
        }
        if (rankValue % bronze == 3 || rankValue % silver == 3 || rankValue % gold == 3 || rankValue % master == 3)
        {
        	laurelSmallIcon.SetActive(true);
        }

        this.medalIcon.sprite = leagueSprite;
    }
}
