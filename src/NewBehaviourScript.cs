using UnityEngine;
using UnityEngine.UI;
public class NewBehaviourScript : MonoBehaviour
{
    public Text Mones;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame, so money changed elsewhere shows without notification.
        Mones.text = "деньги" + GodPlayerCodw.Money.ToString();
    }
}
