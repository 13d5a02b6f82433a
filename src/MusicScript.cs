using UnityEngine;

/// <summary>
/// Attached component with empty Start and Update; it holds no state.
/// </summary>
public class MusicScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
