using UnityEngine;
/// <summary>
/// Shows a formatted damage number.
/// </summary>
public class NumberDamage : MonoBehaviour {

    public UnityEngine.UI.Text numberText;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }


    public void setNumber(double number)
    {   
        // Converted to float before formatting, so very large values lose precision.
        numberText.text = NumberConvertor.formatNumber((float)number);
    }
}
