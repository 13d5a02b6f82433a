/*
 * Moves any object tagged Player that enters this trigger to three units in front of outportal.
 */
using UnityEngine;

public class portal : MonoBehaviour
{
    public GameObject outportal;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.position = outportal.transform.position + outportal.transform.forward * 3;
        }
    }
}
