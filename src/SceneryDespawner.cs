/*
 * Deactivates any object tagged "Ground" that enters this trigger.
 */
using UnityEngine;

public class SceneryDespawner : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Ground"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
