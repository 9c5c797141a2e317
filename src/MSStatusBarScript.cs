using UnityEngine;
using UnityEngine.UI;

public class MSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {

        string _text1 = sorttype.GetComponent<MergeSortScript>().status;
        int _text2 = sorttype.GetComponent<MergeSortScript>().num_of_swaps;
        float _text3 = sorttype.GetComponent<MergeSortScript>().time;
        statusbar.text = $"{_text1}\nSwaps: {_text2}\n{_text3}";
    }
}
