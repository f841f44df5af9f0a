/*
 * Fills a loading slider by 0.125 per second and loads the next scene at 0.95, about 7.6 seconds
 * after starting empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class slpashScreenBar : MonoBehaviour
{
    public Slider bar;

    void Start()
    {

    }

    void Update()
    {
        bar.value += 5 * Time.deltaTime / 40;
        
        if (bar.value >= 0.95f)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
}
