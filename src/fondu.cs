/*
 * Fades this Image from opaque black to transparent by 0.001 alpha per frame: about 1000 frames,
 * roughly 17 seconds at 60 fps.
 */
using UnityEngine;
using UnityEngine.UI;

public class fondu : MonoBehaviour
{
    private float transparence = 1f;
    
    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<Image>().color = new Color(0,0,0,transparence);
        if(transparence > 0) {
            transparence = transparence - 0.001f;
        }
    }
}
