/*
 * Places scenery ahead of the player, mXOffset along x from this object. Contact with a "Player"
 * trigger spawns a piece only when enough time has passed since the last spawn, and that wait
 * shrinks as SpeedScript's speed factor grows. Spawn reads the active character's Scenery value,
 * draws one of ten pooled elements, applies the matching material, then positions and activates it
 * and restarts the timer. A drawn element is skipped when its pool returns null, so the timer is
 * not reset. The football case draws nothing.
 */
using UnityEngine;

public class ScenerySpawner : MonoBehaviour
{
    /// <summary>
    /// Horizontal distance from this object at which spawned pieces are placed.
    /// </summary>
    public float mXOffset;

    /// <summary>
    /// Time of the last spawn, or of enabling; Spawn and OnEnable are the only places that set it.
    /// </summary>
    private float mLastSpawnTime;

    public void OnEnable()
    {
        // Enabling restarts the wait, so no spawn happens right after the object becomes active.
        mLastSpawnTime = Time.time;
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only the player's collider counts; other objects passing through are ignored.
        if (other.tag.Equals("Player"))
        {
            // The wait is 2 divided by the speed factor: a factor of 1 needs more than 2 seconds,
            // a factor of 2 more than 1 second.
            if (Time.time - mLastSpawnTime > 2/SpeedScript.Instance.mSpeedFactor)
            {
                Spawn();
            }
        }
    }

    /// <summary>
    /// Can also be called directly; it skips the timing check that OnTriggerEnter applies.
    /// </summary>
    public void Spawn()
    {
        GameObject toSpawn = null;
        // The scenery type comes from the active character instance, which must be set before a
        // spawn.
        Scenery scenery = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mScenery;

        // Each scenery case draws one of ten poolers with equal chance; only the material passed
        // to the element changes.
        switch (scenery)
        {
            case Scenery.normal:
                // Range(0, 10) yields 0 through 9, one value for each of the ten elements.
                int eleNormal = UnityEngine.Random.Range(0, 10);

                if (eleNormal == 0)
                {
                    // A pooler returns null when empty; the material is then skipped and the null
                    // check below returns.
                    toSpawn = PoolManager.Instance.Element0Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 1)
                {
                    // Each branch below follows the pattern of element 0: it takes that index's
                    // pooler and tints the piece for normal scenery.
                    toSpawn = PoolManager.Instance.Element1Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 2)
                {
                    toSpawn = PoolManager.Instance.Element2Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 3)
                {
                    toSpawn = PoolManager.Instance.Element3Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 4)
                {
                    toSpawn = PoolManager.Instance.Element4Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 5)
                {
                    toSpawn = PoolManager.Instance.Element5Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 6)
                {
                    toSpawn = PoolManager.Instance.Element6Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 7)
                {
                    toSpawn = PoolManager.Instance.Element7Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 8)
                {
                    toSpawn = PoolManager.Instance.Element8Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                else if (eleNormal == 9)
                {
                    toSpawn = PoolManager.Instance.Element9Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.normal);
                }
                // toSpawn is non-null here only if the drawn pool returned an object.
                break;
            // Nothing is drawn for football, so toSpawn stays null and the method returns below
            // without moving or resetting anything.
            case Scenery.football:

                break;
            case Scenery.unicorn:
                // Same table as normal, tinted with the unicorn material.
                int eleUnicorn = UnityEngine.Random.Range(0, 10);

                // Each branch takes the pooler matching the drawn index and applies the unicorn
                // material.
                if (eleUnicorn == 0)
                {
                    toSpawn = PoolManager.Instance.Element0Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 1)
                {
                    toSpawn = PoolManager.Instance.Element1Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 2)
                {
                    toSpawn = PoolManager.Instance.Element2Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 3)
                {
                    toSpawn = PoolManager.Instance.Element3Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 4)
                {
                    toSpawn = PoolManager.Instance.Element4Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 5)
                {
                    toSpawn = PoolManager.Instance.Element5Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 6)
                {
                    toSpawn = PoolManager.Instance.Element6Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 7)
                {
                    toSpawn = PoolManager.Instance.Element7Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 8)
                {
                    toSpawn = PoolManager.Instance.Element8Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleUnicorn == 9)
                {
                    toSpawn = PoolManager.Instance.Element9Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                break;
            // Any other scenery value uses the same ten-element draw with the unicorn material.
            default:
                // Range(0, 10) again gives 0 through 9, so exactly one branch below runs.
                int eleDefault = UnityEngine.Random.Range(0, 10);

                if (eleDefault == 0)
                {
                    toSpawn = PoolManager.Instance.Element0Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 1)
                {
                    toSpawn = PoolManager.Instance.Element1Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 2)
                {
                    toSpawn = PoolManager.Instance.Element2Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 3)
                {
                    toSpawn = PoolManager.Instance.Element3Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 4)
                {
                    toSpawn = PoolManager.Instance.Element4Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 5)
                {
                    toSpawn = PoolManager.Instance.Element5Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 6)
                {
                    toSpawn = PoolManager.Instance.Element6Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 7)
                {
                    toSpawn = PoolManager.Instance.Element7Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 8)
                {
                    toSpawn = PoolManager.Instance.Element8Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                else if (eleDefault == 9)
                {
                    toSpawn = PoolManager.Instance.Element9Pooler.GetPooledObject();
                    // Set the material
                    toSpawn?.GetComponent<MaterialScript>().SetMaterialRecursive(Scenery.unicorn);
                }
                break;
        }
        // Covers the football case and an empty pool alike: no piece appears and mLastSpawnTime
        // keeps its old value, so the next player contact tries again.
        if (toSpawn == null)
            return;
        // The piece keeps this object's y and z and sits mXOffset further along x; with the
        // spawner at x 50 and an offset of 20, it goes to x 70.
        toSpawn.transform.position = new Vector3(transform.position.x + mXOffset, transform.position.y, transform.position.z);
        // Rotation is reset because pooled objects may come back with a rotation left over from
        // earlier use.
        toSpawn.transform.rotation = Quaternion.identity;
        // Activated only after the position and rotation are set, so the piece does not show at
        // its old place.
        toSpawn.SetActive(true);
        // The timer restarts only after a successful spawn, which the check in OnTriggerEnter
        // measures from.
        mLastSpawnTime = Time.time;
    }
}
