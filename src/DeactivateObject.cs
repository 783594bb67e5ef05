/*
 * Switches off the GameObject holding this component, along with its children.
 */
using UnityEngine;

public class DeactivateObject : MonoBehaviour
{
    private void Deactivate()
    {
        this.gameObject.SetActive(false);
    }
}
