/*
 * Each frame, copies the status text, swap count and elapsed seconds from the MergeSortScript on
 * the assigned object into a three-line UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MSStatusBarScript : MonoBehaviour
{
    public GameObject sorttype;
    public Text statusbar;

    // Update is called once per frame
    void Update()
    {

        string status = sorttype.GetComponent<MergeSortScript>().status;
        int swaps = sorttype.GetComponent<MergeSortScript>().num_of_swaps;
        float seconds = sorttype.GetComponent<MergeSortScript>().time;
        statusbar.text = $"{status}\nSwaps: {swaps}\n{seconds}";
    }
}
