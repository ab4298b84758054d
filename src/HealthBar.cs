using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider wrapper; SetMaxHealth has to be called before SetHealth so the range is right.
/// </summary>
public class HealthBar : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetHealth (float pHealth)
    {
        // The slider clamps to its range, so negative hp shows as empty.
        slider.value = pHealth;
    }
    
    public void SetMaxHealth(float pHealth)
    {
        slider.maxValue = pHealth;
        slider.value = pHealth;
    }
}
