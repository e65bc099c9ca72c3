using UnityEngine;

/// <summary>
/// When the player enters this trigger, places a pooled hill or mountain mDistance ahead along x.
/// </summary>
public class SpawnBackground : MonoBehaviour
{

    public float mDistance;
    public BackgroundType mType;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            Spawn();
        }
    }

    /// <summary>
    /// Any other BackgroundType spawns nothing.
    /// </summary>
    public void Spawn()
    {
        switch (mType)
        {
            case BackgroundType.Hill:
                {
                    SpawnHill();
                }
                break;
            case BackgroundType.Mountain:
                {
                    SpawnMountain();
                }
                break;
        }
    }

    private void SpawnHill()
    {
        GameObject tempInstance = null;
        tempInstance = PoolManager.Instance.HillsPooler.GetPooledObject();
        // y and z are set to 0, not taken from this trigger.
        tempInstance.transform.position = new Vector3(transform.position.x + mDistance, 0, 0);
        tempInstance.transform.rotation = Quaternion.identity;
        tempInstance.SetActive(true);
    }

    private void SpawnMountain()
    {
        GameObject tempInstance = null;

        tempInstance = PoolManager.Instance.MountainPooler.GetPooledObject();
        tempInstance.transform.position = new Vector3(transform.position.x + mDistance, 0, 0);
        tempInstance.transform.rotation = Quaternion.identity;
        tempInstance.SetActive(true);
    }
}
