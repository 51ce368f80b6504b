/*
 * Each frame sets the slider to the player's hp and colours the bar from the gradient at its
 * normalised value: hp 40 on a 0 to 100 slider reads 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthBarre : MonoBehaviour
{
    public Slider slider;
    public Link player;
    public Image barre;
    public Gradient gradient;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = player.hp;
        barre.color = gradient.Evaluate(slider.normalizedValue);
    }
}
