using UnityEngine;
using UnityEngine.UI;

public class textflash : MonoBehaviour {
    Color c;
    Color cc;
    public int flashspeed = 0;
    int _i = 0;
    private float increment = 0.01f;
    private bool _isturn = true;
    public Image dlrcost;


    // Use this for initialization
    void Start () {
        c = GetComponent<Text>().color;
        cc = dlrcost.color;
    }




    // Update is called once per frame
    void Update () {
        
        // Steps once each flashspeed frames and only while there is text, meaning only when the
        // unlock price is on show.
        if (_isturn && GetComponent<Text>().text != string.Empty)
        {
            
            c.a += increment;
            cc.a = c.a;
            GetComponent<Text>().color = c; // yeah has to use Get components for getting things
            dlrcost.color = cc;

            // Pulses the alpha between about 0.46 and 0.8 in steps of 0.01.
            if (c.a >= 0.8 || c.a <= 0.46)
                increment = -increment;
            _isturn = false;
        }

        _i++;
        if (_i >= flashspeed)
        {
            _isturn = true;
            _i = 0;
        }
    }
}
