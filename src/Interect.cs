/*
 * Nests an interface for objects that can be interacted with and that supply a description.
 */
using UnityEngine;

public class Interect : MonoBehaviour
{
    public interface IInteractable
    {
        void Interact();
        string GetDescription();
    }
}
