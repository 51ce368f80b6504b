using UnityEngine;
using UnityEngine.UI;

public class countRubis : MonoBehaviour
{
    public Text nbrRubisText;
    private int nbrRubis = 0;
    
    // Start is called before the first frame update
    void Start()
    {
        nbrRubisText.text = nbrRubis.ToString();
    }

    public void addRubis()
    {
        // The count lives on this component, so it resets whenever the scene holding it reloads.
        nbrRubis++;
        nbrRubisText.text = nbrRubis.ToString();
    }
}
