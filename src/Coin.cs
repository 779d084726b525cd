/*
 * Flings a coin along a random short arc when it is enabled and credits its value when awardCoin
 * is called. The value must be set with setupValue first, otherwise awardCoin credits zero.
 * awardCoin adds the value both to the player's coins and to the collected-coins statistic.
 */
using UnityEngine;
public class Coin : MonoBehaviour {

    float worth;
    public GameObject numberCoin;
    void OnEnable()
    {
        // Until the tutorial reaches state 18, enabled coins do not move.
        if (GameController.instance.tutorialController.tutorialState < 18)
        {
            return;
        }
        Transform myTransform = transform;

        gameObject.SetActive(true);

        //Bezier control points
        Vector3 randomSphere = Random.insideUnitSphere;
        // Flattening the random direction keeps the landing point on the horizontal plane around
        // the coin.
        randomSphere.y = 0f;

        Vector3 start = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);

        Vector3 forward = randomSphere.normalized;
        // The landing point is 2 to 5 units away in that direction.
        float length = Random.Range(2f, 5f);
        Vector3 control2 = start + forward * length;

        Vector3 side = Vector3.Cross(Vector3.up, forward);

        // Rotating about the sideways axis tilts the direction 45 degrees out of the horizontal
        // plane. At half the length, this gives the middle point of the arc.
        Vector3 forward2 = Quaternion.AngleAxis(-45f, side) * forward;

        Vector3 control1 = start + forward2.normalized * length / 2f;

        Vector3[] path = new[] { new Vector3(control1.x, control1.y, control1.z), new Vector3(control2.x, control2.y, control2.z) };

        // The path has two points, the mid point and then the landing point. The integer overload
        // of Random.Range gives a speed from 10 to 29, and the ease is linear.
        iTween.MoveTo(gameObject, iTween.Hash("path", path, 
            "speed", Random.Range(10, 30),
            "oncompletetarget", this.gameObject,
            "easetype", iTween.EaseType.linear
            )
            );
    }


    public void showNumber()
    {
    }
    public void setupValue(float value) { worth = value; }
    public void awardCoin()
    {
        SoundManager.playSound("coin");
        GameController.instance.playerProgression.addCoins(worth);
        GameController.instance.statsController.coinsCollected += worth;
    }
    

}
