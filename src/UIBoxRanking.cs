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

        // rank must parse as a float; float.Parse uses the current culture.
        var _rank = float.Parse(rank);

        float bronze = GameController.instance.bronzeRank;
        float silver = GameController.instance.silverRank;
        float gold = GameController.instance.goldRank;
        float master = GameController.instance.masterRank;

        laurelFullIcon.SetActive(false);
        laurelHalfIcon.SetActive(false);
        laurelSmallIcon.SetActive(false);

        // top3
        if (_rank % bronze == 1 || _rank % silver == 1 || _rank % gold == 1 || _rank % master == 1)
        {
        	laurelFullIcon.SetActive(true);
        }
        if (_rank % bronze == 2 || _rank % silver == 2 || _rank % gold == 2 || _rank % master == 2)
        {
        	laurelHalfIcon.SetActive(true);
        }
        if (_rank % bronze == 3 || _rank % silver == 3 || _rank % gold == 3 || _rank % master == 3)
        {
        	laurelSmallIcon.SetActive(true);
        }

        this.medalIcon.sprite = leagueSprite;
    }
}
