using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the live enemies; each bot adds itself on Start and removes itself on death.
/// </summary>
public class GameControl : MonoBehaviour
{
    public List<GameObject> enemies = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
