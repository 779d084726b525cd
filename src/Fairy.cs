/*
 * A fairy that drifts back and forth inside a rectangle until it is tapped or its lifetime runs
 * out. Init supplies the prize, and ThrowReward plays a sound and then shows that prize through
 * the video popup. That path also updates the fairy statistics and achievements before the fairy
 * is destroyed. Every removal goes through DeleteFairy. That method also moves the tutorial on
 * when it is at state 14.
 */
using UnityEngine;
public class Fairy : MonoBehaviour {

    public Prize reward;

    /// <summary>
    /// Each array holds the lower bound at index 0 and the upper bound at index 1.
    /// </summary>
    public float[] horizontalLimits;
    public float[] verticalLimits;

    private Transform myTransform;
    private Vector3 myPos;

    public float speed = 1.5f;
    public float bounceSpeed = 0.5f;
    public float lifeTime = 60.0f;
    private float timeCount = 0;
    /// <summary>
    /// Index 0 means moving toward +x and index 1 means moving toward +y. Both start false, so the
    /// fairy first heads left and down.
    /// </summary>
    private bool[] directions = new bool[2];

    // Use this for initialization
    void Start () {
        // A fairy spawned during tutorial state 14 lives 10 seconds instead of the default 60.
        if(GameController.instance.tutorialController.tutorialState == 14)
        {
            lifeTime = 10;
        }
        myTransform = transform;
        myPos = myTransform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Direction flips only after a bound has been passed, so the fairy can go past a limit by
        // one frame's step.
        if (directions[0] && myPos.x > horizontalLimits[1])
        {
            directions[0] = false;
        }
        else if (!directions[0] && myPos.x < horizontalLimits[0])
        {
            directions[0] = true;
        }

        if (directions[1] && myPos.y > verticalLimits[1])
        {
            directions[1] = false;

        }
        else if (!directions[1] && myPos.y < verticalLimits[0])
        {
            directions[1] = true;
        }


        // Position is kept in myPos and written back every frame, so moves made to the transform
        // from elsewhere are overwritten.
        myPos.x += (directions[0] ? 1 : -1) * speed * Time.deltaTime;
        myPos.y += (directions[1] ? 1 : -1) * bounceSpeed * Time.deltaTime;
        transform.position = myPos;
        timeCount += Time.deltaTime;
        // An expired fairy is removed without giving its prize.
        if(timeCount > lifeTime)
        {
            DeleteFairy();
        }
    }

    /// <summary>
    /// This must be called before StartPrize, which shows whatever reward holds.
    /// </summary>
    public void Init(Prize prize)
    {
        reward = prize;
    }

    public void ThrowReward()
    {
        SoundManager.playSound("fairy_pop");
        StartPrize();
    }

    public void StartPrize()
    {   
        God.instance.ui.uiPopups.uiVideos.ShowVideo(reward);
        GameController.instance.statsController.fairiesCollected += 1;
        GameController.instance.achivementController.checkFairy();
        DeleteFairy();
    }


    public void DeleteFairy()
    {
        if (GameController.instance.tutorialController.tutorialState == 14)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }
        Destroy(this.gameObject);
    }
}
