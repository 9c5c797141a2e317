using UnityEngine;
using UnityEngine.UI;

public class QSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {

        string _text1 = sorttype.GetComponent<QuickSortScript>().status;
        int _text2 = sorttype.GetComponent<QuickSortScript>().num_of_swaps;
        float _text3 = sorttype.GetComponent<QuickSortScript>().time;
        statusbar.text = $"{_text1}\nSwaps: {_text2}\n{_text3}";
    }
}
