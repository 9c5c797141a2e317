/*
 * Each public method loads one sorting scene by name, for use as a button handler in the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseMenu : MonoBehaviour
{
    public void BubbleSort()
    {
        SceneManager.LoadScene("BubbleSortScene");
    }

    public void QuickSort()
    {
        SceneManager.LoadScene("QuickSortScene");
    }

    public void MergeSort()
    {
        SceneManager.LoadScene("MergeSortScene");
    }
}
