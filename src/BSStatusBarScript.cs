/*
 * Each frame, copies the status text, swap count and elapsed seconds from the BubbleSortScript on
 * the assigned object into a three-line UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {
       
        string status = sorttype.GetComponent<BubbleSortScript>().status;
        int swaps = sorttype.GetComponent<BubbleSortScript>().num_of_swaps;
        float seconds = sorttype.GetComponent<BubbleSortScript>().time;
        statusbar.text = $"{status}\nSwaps: {swaps}\n{seconds}";
    }
}
