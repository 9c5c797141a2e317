/*
 * Animates a top-down merge sort over a row of bars, where each bar's height is its vertical
 * scale. Setup, shuffle, stopwatch and check work as in the other sort scenes, chained by yielded
 * StartCoroutine calls so that each phase ends before the next begins. Merging never moves bar
 * objects. Each Merge copies the heights and y positions of a range into buffers, then rewrites
 * the scale and y of the bars in place, left to right. Each such write counts as one swap for the
 * status bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MergeSortScript : MonoBehaviour
{
    public GameObject prefab;
    public string status;
    public int num_of_swaps;
    public float time;
    public int height;
    private GameObject[] elements;
    private int size, SCREEN_WIDTH = 1920, SCREEN_HEIGHT = 1080;
    private float delay, sizeDelay;

    private SpriteRenderer m_SpriteRenderer;
    private bool StopwatchActive = false;
    
    private void Start()
    {
        Preparation();
        StartCoroutine(StartMergeSort());
        
    }

    private void Update()
    {
        if (StopwatchActive)
        {
            time += Time.deltaTime;
        }
    }

    private void Preparation()
    {
        size = SizeSliderScript.size;
        delay = DelaySliderScript.delay;
        // A step of 1/size seconds keeps the total waits of the shuffle and the check near one
        // second at any size.
        sizeDelay = 1f / size;

        elements = new GameObject[size];
        float width = (float)SCREEN_WIDTH / size;
        float maxHeight = ((float)SCREEN_HEIGHT / 10) * height;
        float startX = width / 2;
        float basicHeight = maxHeight / 2;

        for (int i = 0; i < size; i++)
        {
            GameObject b = Instantiate(prefab, transform.position, transform.rotation);
            // Bars start with heights maxHeight * (i + 1) / size, strictly ascending, and a y of
            // half their scaled height.
            float h = (float)(i + 1) / size;
            b.transform.localScale = new Vector2(width, maxHeight * h);
            b.transform.position = new Vector2(startX, basicHeight - maxHeight / 2 * (1 - h));
            elements[i] = b;

            startX += width;
        }
    }

    void StartStopwatch()
    {
        StopwatchActive = true;
    }

    void StopStopwatch()
    {
        StopwatchActive = false;
    }

    IEnumerator shuffle()
    {

        status = "Shuffling...";
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < elements.Length; i++)
        {
            // Swaps bar i with a random bar, which may be itself, exchanging only x so each bar
            // keeps the y that matches its height.
            int randomIndex = Random.Range(0, elements.Length);
            Vector3 objectPosition = elements[i].transform.position;
            Vector3 randomObjectPosition = elements[randomIndex].transform.position;

            elements[i].transform.position = new Vector3(randomObjectPosition.x, objectPosition.y, objectPosition.z);
            elements[randomIndex].transform.position = new Vector3(objectPosition.x, randomObjectPosition.y, randomObjectPosition.z);

            GameObject tempI = elements[i];
            elements[i] = elements[randomIndex];
            elements[randomIndex] = tempI;

            m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.red;
            yield return new WaitForSeconds(sizeDelay);
            m_SpriteRenderer.color = Color.white;


        }

        status = "Done.";
    }

    IEnumerator StartMergeSort()
    {
        yield return StartCoroutine(shuffle());
        status = "Sorting...";
        yield return new WaitForSeconds(1f);

        StartStopwatch();


        // The whole range 0..size-1 is sorted; with size 1 the call returns at once because l
        // equals r.
        yield return StartCoroutine(MergeSort(0, size - 1));

        status = "Done.";
        StopStopwatch();
        yield return StartCoroutine(check());
    }

    IEnumerator MergeSort(int l, int r)
    {
        // A range of one bar is already sorted and ends the recursion.
        if (l < r)
        {
            // The split puts the extra bar of an odd range on the left: l 0, r 2 gives m 2, with
            // halves 0..1 and 2..2; l 0, r 1 gives m 1, with halves 0..0 and 1..1. Since m is at
            // least l + 1 and at most r, both halves are non-empty.
            int m = l + (r - l) / 2 + 1;
            yield return StartCoroutine(MergeSort(l, m - 1));
            yield return StartCoroutine(MergeSort(m, r));
            yield return StartCoroutine(Merge(l, m, r));
        }
    }

    IEnumerator Merge(int l, int m, int r)
    {

        
        // The left half is l..m-1 and the right half is m..r, matching the two recursive calls.
        int leftLength = m - l;
        int rightLength = r - m + 1;

        // Each buffer entry stores a bar's height in x and its y position in y, because the bars
        // themselves are overwritten during the merge.
        Vector2[] left = new Vector2[leftLength];
        Vector2[] right = new Vector2[rightLength];


        // Both halves are read in parallel, one bar from each per step, so this loop waits as many
        // delays as the longer half has bars; the range checks guard the shorter side.
        for (int i = 0, j = 0; i < leftLength || j < rightLength; i++, j++)
        {
            if (i < leftLength)
            {
                m_SpriteRenderer = elements[l + i].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
                left[i] = new Vector2(elements[l + i].transform.localScale.y, elements[l+i].transform.position.y);
            }

            if (j < rightLength)
            {
                m_SpriteRenderer = elements[m + j].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
                right[j] = new Vector2(elements[m + j].transform.localScale.y, elements[m+j].transform.position.y);
            }

            yield return new WaitForSeconds(delay);

            if (i < leftLength)
            {
                m_SpriteRenderer = elements[l + i].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }

            if (j < rightLength)
            {
                m_SpriteRenderer = elements[m + j].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }
        }

        int i1 = 0;
        int j1 = 0;
        int k = l;

        // Two-pointer merge: k walks the destination range from l, and the smaller of the two
        // buffered heads is written into the bar at k.
        while(i1 < leftLength && j1 < rightLength)
        {
            m_SpriteRenderer = elements[k].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.red;
            // Using <= takes the left entry on ties, so equal heights keep their order.
            if (left[i1].x <= right[j1].x)
            {
                // Only the y scale and the y position change; the bar at k keeps its x and width,
                // so that slot on screen shows the new height.
                elements[k].transform.localScale = new Vector2(elements[k].transform.localScale.x, left[i1].x);
                elements[k].transform.position = new Vector2(elements[k].transform.position.x, left[i1].y);
                // Every write increments the counter, including one that puts back the value
                // already there.
                num_of_swaps++;
                i1++;
                k++;
                
                yield return new WaitForSeconds(delay);
                
                
            }
            else
            {
                elements[k].transform.localScale = new Vector2(elements[k].transform.localScale.x, right[j1].x);
                elements[k].transform.position = new Vector2(elements[k].transform.position.x, right[j1].y);
                num_of_swaps++;
                j1++;
                k++;
                
               
                yield return new WaitForSeconds(delay);

                
            }
            // k has already advanced, so k - 1 is the bar just written.
            m_SpriteRenderer = elements[k-1].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.white;


        }

        // Once one buffer is exhausted, the rest of the other is copied in order; if both have run
        // out, neither copy loop runs.
        if(i1 == leftLength)
        {
            for (int i = j1; i < rightLength; i++)
            {
                m_SpriteRenderer = elements[k].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
                elements[k].transform.localScale = new Vector2(elements[k].transform.localScale.x, right[i].x);
                elements[k].transform.position = new Vector2(elements[k].transform.position.x, right[i].y);
                num_of_swaps++;
                k++;

                yield return new WaitForSeconds(delay);

                m_SpriteRenderer = elements[k - 1].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }
        }

        if(j1 == rightLength)
        {
            for (int i = i1; i < leftLength; i++)
            {
                m_SpriteRenderer = elements[k].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
                elements[k].transform.localScale = new Vector2(elements[k].transform.localScale.x, left[i].x);
                elements[k].transform.position = new Vector2(elements[k].transform.position.x, left[i].y);
                num_of_swaps++;
                k++;

                yield return new WaitForSeconds(delay);

                m_SpriteRenderer = elements[k - 1].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }
        }
            

    }

    IEnumerator check()
    {
        status = "Checking...";
        yield return new WaitForSeconds(1f);

        // An out-of-order neighbour pair marks the left bar red and sets ERROR, which stays
        // through the final status test.
        for (int i = 0; i < (size - 1); i++)
        {
            float heightA = elements[i].transform.localScale.y;
            float heightB = elements[i + 1].transform.localScale.y;
            m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();

            if (heightB >= heightA)
            {
                m_SpriteRenderer.color = Color.green;
            }
            else
            {
                status = "ERROR";
                m_SpriteRenderer.color = Color.red;
            }
            yield return new WaitForSeconds(sizeDelay);
        }

        // The last bar has no right neighbour and is always marked green.
        m_SpriteRenderer = elements[size - 1].GetComponent<SpriteRenderer>();
        m_SpriteRenderer.color = Color.green;
        yield return new WaitForSeconds(sizeDelay);

        for (int i = 0; i < size; i++)
        {
            m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.white;
        }


        if (status != "ERROR")
        {
            status = "Sorted!";
        }

        // Logs the final heights in array order to the console.
        for (int i = 0; i < size; i++)
        {
            Debug.Log(elements[i].transform.localScale.y);
        }
    }
}
