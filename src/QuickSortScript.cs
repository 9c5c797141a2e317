/*
 * Animates quicksort over a row of bars, where each bar's height is its vertical scale. Setup,
 * shuffle, stopwatch timing and the final check follow the same chain as the other sort scenes.
 * Each phase is started by a yielded StartCoroutine, so it finishes before the next one begins.
 * Sort partitions a range around the middle bar's height and then recurses into each side, again
 * through yielded coroutines, so only one partition runs at a time. A swap exchanges both the
 * array slots and the x positions, which keeps array order equal to screen order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuickSortScript : MonoBehaviour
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
        StartCoroutine(QuickSort());  
    }

    private void Update()
    {
        if(StopwatchActive)
        {
            time += Time.deltaTime;
        }
    }

    private void Preparation()
    {
        size = SizeSliderScript.size;
        delay = DelaySliderScript.delay;
        // A step of 1/size seconds keeps the total waits of the shuffle and the check near one
        // second.
        sizeDelay = 1f / size;

        elements = new GameObject[size];
        float width = (float)SCREEN_WIDTH / size;
        float maxHeight = ((float)SCREEN_HEIGHT / 10) * height;
        float startX = width / 2;
        float basicHeight = maxHeight / 2;

        for (int i = 0; i < size; i++)
        {
            GameObject b = Instantiate(prefab, transform.position, transform.rotation);
            // Heights start strictly ascending; y is half the scaled height, since the expression
            // reduces to maxHeight * h / 2.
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
            int randomIndex = Random.Range(0, elements.Length);
            Vector3 objectPosition = elements[i].transform.position;
            Vector3 randomObjectPosition = elements[randomIndex].transform.position;

            // Only x is exchanged, so each bar keeps the y that matches its own height.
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

    IEnumerator QuickSort()
    {
        yield return StartCoroutine(shuffle());
        status = "Sorting...";
        yield return new WaitForSeconds(1f);
        StartStopwatch();
        // Sort covers the whole array; the timer stops only after all nested partitions have
        // finished.
        yield return StartCoroutine(Sort(0, size - 1));
        status = "Done.";
        StopStopwatch();
        yield return StartCoroutine(check());
    }

    IEnumerator Sort(int left, int right)
    {
        int i = left;
        int j = right;

        // The pivot is copied as a height value, so later swaps that move the middle bar do not
        // change it.
        float pivot = elements[(left + right) / 2].transform.localScale.y;

        // Example: heights 3,1,2 in 0..2 give pivot 1. i stays at 0 and j moves to 1. They swap to
        // give 1,3,2 with i 1 and j 0, so only Sort(1, 2) follows.
        while(i <= j)
        {
            m_SpriteRenderer = elements[j].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.red;

            // i stops at the first bar that is not shorter than the pivot, and j at the first that
            // is not taller, so a swap places each of these bars on its proper side.
            while (elements[i].transform.localScale.y < pivot)
            {
                m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;

                i++;

                yield return new WaitForSeconds(delay);
                m_SpriteRenderer.color = Color.white;
            }

            m_SpriteRenderer = elements[j].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.white;

            m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.red;

            while (elements[j].transform.localScale.y > pivot)
            {
                m_SpriteRenderer = elements[j].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;

                j--;

                yield return new WaitForSeconds(delay);
                m_SpriteRenderer.color = Color.white;
            }

            m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
            m_SpriteRenderer.color = Color.white;


            // When i equals j, the bar still swaps with itself and both indices step, which is
            // what lets the outer loop end when they meet on a pivot-height bar.
            if(i <= j)
            {
                Vector3 objectAPosition = elements[i].transform.position;
                Vector3 objectBPosition = elements[j].transform.position;

                elements[i].transform.position = new Vector3(objectBPosition.x, objectAPosition.y, objectAPosition.z);
                elements[j].transform.position = new Vector3(objectAPosition.x, objectBPosition.y, objectBPosition.z);

                GameObject temp = elements[i];
                elements[i] = elements[j];
                elements[j] = temp;
                num_of_swaps++;

                i++;
                j--;
                
            }

            // After stepping, i can reach size and j can go below zero, so these checks keep the
            // highlight indices inside the array.
            if(i < size)
            {
                m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
            }

            if(j > 0)
            {
                m_SpriteRenderer = elements[j].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
            }
            
            yield return new WaitForSeconds(delay);

            if(i < size)
            {
                m_SpriteRenderer = elements[i].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }

            if(j > -1)
            {
                m_SpriteRenderer = elements[j].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.white;
            }
            
        }

        // On exit j is less than i; bars in left..j are no taller than the pivot and bars in
        // i..right are no shorter, and each side is sorted only if it holds more than one bar.
        if(left < j)
        {
            yield return StartCoroutine(Sort(left, j));
        }

        if(i < right)
        {
            yield return StartCoroutine(Sort(i, right));
        }

    }

    IEnumerator check()
    {
        status = "Checking...";
        yield return new WaitForSeconds(1f);

        // An out-of-order pair marks the left bar red and sets ERROR, which the final test leaves
        // in place.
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
    }
}
