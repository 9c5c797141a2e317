/*
 * Each frame, copies the status text, swap count and elapsed seconds from the QuickSortScript on
 * the assigned object into a three-line UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class QSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {

        string status = sorttype.GetComponent<QuickSortScript>().status;
        int swaps = sorttype.GetComponent<QuickSortScript>().num_of_swaps;
        float seconds = sorttype.GetComponent<QuickSortScript>().time;
        statusbar.text = $"{status}\nSwaps: {swaps}\n{seconds}";
    }
}
