/*
 * When an object tagged Player enters this trigger, takes a hill or mountain from the shared pools
 * and places it mDistance further along x, with y and z at zero.
 */
using UnityEngine;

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

    public void Spawn()
    {
        // Background types other than Hill and Mountain spawn nothing.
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
        GameObject hill = PoolManager.Instance.HillsPooler.GetPooledObject();
        // Position and rotation are set before activation, so the pooled object appears at its new
        // spot. For example, a trigger at x 20 with mDistance 30 places it at x 50.
        hill.transform.position = new Vector3(transform.position.x + mDistance, 0, 0);
        hill.transform.rotation = Quaternion.identity;
        hill.SetActive(true);
    }

    private void SpawnMountain()
    {
        GameObject mountain = PoolManager.Instance.MountainPooler.GetPooledObject();
        mountain.transform.position = new Vector3(transform.position.x + mDistance, 0, 0);
        mountain.transform.rotation = Quaternion.identity;
        mountain.SetActive(true);
    }
}
