/*
 * Animates bubble sort over a row of bars, where each bar's height is its vertical scale. Start
 * builds the bars in ascending order from the static slider values. One coroutine chain then
 * shuffles the bars, sorts them while the stopwatch runs, and checks the result, with each phase
 * waiting for the previous one through yielded StartCoroutine calls. The elements array is kept in
 * the same left-to-right order as the bars on screen, so every swap exchanges both the array slots
 * and the x positions. The status bar reads the public status, swap count and time fields each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleSortScript : MonoBehaviour
{
    public GameObject prefab;
    public string status;
    public int num_of_swaps;
    public float time;
    public int height;
    private GameObject[] elements;
    private int size, SCREEN_WIDTH = 1920, SCREEN_HEIGHT = 1080;
    /// <summary>
    /// sizeDelay is 1/size seconds, so with 100 bars each shuffle or check step waits 0.01 s and
    /// the whole phase waits about one second; delay is the per-comparison pause from the slider.
    /// </summary>
    private float delay, sizeDelay;

    private SpriteRenderer m_SpriteRenderer;
    private bool StopwatchActive = false;
    
    private void Start()
    {
        Preparation();
        StartCoroutine(BubbleSort());  
    }

    private void Update()
    {
        // Only the sort phase is timed; the shuffle, the check and the one-second pauses run with
        // the flag off.
        if(StopwatchActive)
        {
            time += Time.deltaTime;
        }
    }

    private void Preparation()
    {
        size = SizeSliderScript.size;
        delay = DelaySliderScript.delay;
        sizeDelay = 1f / size;

        elements = new GameObject[size];
        // Example: size 4 and height 5 give width 480 and maxHeight 540; bar 0 gets h 0.25, a
        // scale of 480 by 135, and sits at x 240, y 67.5.
        float width = (float)SCREEN_WIDTH / size;
        float maxHeight = ((float)SCREEN_HEIGHT / 10) * height;
        float startX = width / 2;
        float basicHeight = maxHeight / 2;

        for (int i = 0; i < size; i++)
        {
            GameObject b = Instantiate(prefab, transform.position, transform.rotation);
            float h = (float)(i + 1) / size;
            b.transform.localScale = new Vector2(width, maxHeight * h);
            // The y expression reduces to maxHeight * h / 2, so each bar's y is half its own
            // scaled height.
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

        for(int i = 0; i < elements.Length;i++)
        {
            // The integer Range excludes its upper bound, so Length lets any index be picked as a
            // target.
            int randomIndex = Random.Range(0, elements.Length);
            Vector3 objectPosition = elements[i].transform.position;
            Vector3 randomObjectPosition = elements[randomIndex].transform.position;

            // Only x is exchanged; each bar keeps its own y, which depends on its height rather
            // than its slot.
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

    IEnumerator BubbleSort()
    {
        
        yield return StartCoroutine(shuffle());
        status = "Sorting...";
        yield return new WaitForSeconds(1f);

        StartStopwatch();

        for (int i = 0; i < elements.Length; i++)
        {
            // After pass i the i largest bars are already at the end, so each pass stops i slots
            // earlier.
            for (int j = 0; j < elements.Length - i - 1; j++)
            {
                Vector3 objectAPosition = elements[j].transform.position;
                Vector3 objectBPosition = elements[j + 1].transform.position;
                float heightA = elements[j].transform.localScale.y;
                float heightB = elements[j + 1].transform.localScale.y;


                // Only a strictly taller left bar is swapped, so equal heights keep their order.
                if (heightA > heightB)
                {
                    elements[j].transform.position = new Vector3(objectBPosition.x, objectAPosition.y, objectAPosition.z);
                    elements[j + 1].transform.position = new Vector3(objectAPosition.x, objectBPosition.y, objectBPosition.z);

                    GameObject temp = elements[j];
                    elements[j] = elements[j + 1];
                    elements[j + 1] = temp;
                    num_of_swaps++;

                }

                // After any swap, elements[j + 1] is the taller bar of the pair, so the red
                // highlight follows the bar being carried right.
                m_SpriteRenderer = elements[j + 1].GetComponent<SpriteRenderer>();
                m_SpriteRenderer.color = Color.red;
                yield return new WaitForSeconds(delay);
                m_SpriteRenderer.color = Color.white;

            }
        }

        status = "Done.";
        StopStopwatch();
        yield return StartCoroutine(check());
    }

    IEnumerator check()
    {
        status = "Checking...";
        yield return new WaitForSeconds(1f);

        // Each bar is compared with its right neighbour; an out-of-order pair turns the left bar
        // red and sets ERROR, which no later step clears.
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


        // Reached with status Checking... or ERROR, so a run with no bad pair ends as Sorted!.
        if (status != "ERROR")
        {
            status = "Sorted!";
        }
    }

}
