using UnityEngine;
using UnityEngine.UI;

public class BSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {
       
        // Reads the sorter's public fields every frame, so the text always shows the current
        // status, swap count and elapsed seconds.
        string _text1 = sorttype.GetComponent<BubbleSortScript>().status;
        int _text2 = sorttype.GetComponent<BubbleSortScript>().num_of_swaps;
        float _text3 = sorttype.GetComponent<BubbleSortScript>().time;
        statusbar.text = $"{_text1}\nSwaps: {_text2}\n{_text3}";
    }
}
