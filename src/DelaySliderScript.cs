/*
 * Keeps a static step delay that the sorting scenes read on start; each slider change rounds it to
 * two decimals and updates the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DelaySliderScript : MonoBehaviour
{
    [SerializeField]
    Slider _slider;

    [SerializeField]
    Text _sliderText;

    public static float delay = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        _slider.onValueChanged.AddListener((val) =>
        {
            delay = (float)Math.Round(val, 2);
            _sliderText.text = $"Delay: {delay}";
        });
    }
}
