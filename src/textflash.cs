/*
 * Pulses the alpha of this Text and the dlrcost image together between about 0.46 and 0.8,
 * stepping 0.01 once every flashspeed frames, or every frame when it is 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class textflash : MonoBehaviour {
    Color _textcolor;
    Color _dollarcolor;
    public int flashspeed = 0;
    int _i = 0;
    private float increment = 0.01f;
    private bool _isturn = true;
    public Image dlrcost;


    // Use this for initialization
    void Start () {
        _textcolor = GetComponent<Text>().color;
        _dollarcolor = dlrcost.color;
    }




    // Update is called once per frame
    void Update () {
        
        // Nothing is written while the text is empty, so an alpha set elsewhere on dlrcost, such
        // as menuManager hiding it, stays.
        if (_isturn && GetComponent<Text>().text != string.Empty)
        {
            
            _textcolor.a += increment;
            _dollarcolor.a = _textcolor.a;
            GetComponent<Text>().color = _textcolor; // yeah has to use Get components for getting things
            dlrcost.color = _dollarcolor;

            if (_textcolor.a >= 0.8 || _textcolor.a <= 0.46)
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
