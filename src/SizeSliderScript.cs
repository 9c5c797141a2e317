/*
 * Keeps a static element count that the sorting scenes read on start; each slider change truncates
 * the value to an int and relabels.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeSliderScript : MonoBehaviour
{
    [SerializeField]
    Slider _slider;

    [SerializeField]
    Text _sliderText;

    public static int size = 100;
    
    // Start is called before the first frame update
    void Start()
    {
        _slider.onValueChanged.AddListener((val) =>
        {
            size = (int)val;
            _sliderText.text = $"Array size: {val}";
        }
        );
    }
    
}
