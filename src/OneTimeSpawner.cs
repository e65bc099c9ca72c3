/*
 * At Start, takes one object from one of PoolManager's ten element pools, chosen at random, and
 * activates it at this spawner's position with no rotation.
 */
using UnityEngine;

public class OneTimeSpawner : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Spawn ();

	}

	public void Spawn()
	{
		GameObject element = null;
		// The integer overload of Random.Range excludes the upper bound, so poolIndex is 0 to 9
		// with equal odds, one value per branch below.
		int poolIndex = Random.Range (0, 10);

		if(poolIndex == 0)
		{
			element = PoolManager.Instance.Element0Pooler.GetPooledObject ();
		}
		else if(poolIndex == 1)
		{
			element = PoolManager.Instance.Element1Pooler.GetPooledObject ();
		}
		else if(poolIndex == 2)
		{
			element = PoolManager.Instance.Element2Pooler.GetPooledObject ();
		}
		else if(poolIndex == 3)
		{
			element = PoolManager.Instance.Element3Pooler.GetPooledObject ();
		}
		else if(poolIndex == 4)
		{
			element = PoolManager.Instance.Element4Pooler.GetPooledObject ();
		}
		else if(poolIndex == 5)
		{
			element = PoolManager.Instance.Element5Pooler.GetPooledObject ();
		}
		else if(poolIndex == 6)
		{
			element = PoolManager.Instance.Element6Pooler.GetPooledObject ();
		}
		else if(poolIndex == 7)
		{
			element = PoolManager.Instance.Element7Pooler.GetPooledObject ();
		}
		else if(poolIndex == 8)
		{
			element = PoolManager.Instance.Element8Pooler.GetPooledObject ();
		}
		else if(poolIndex == 9)
		{
			element = PoolManager.Instance.Element9Pooler.GetPooledObject ();
		}

		// Nothing is placed when the chosen pool returns null because it has no free object.
		if (element == null)
			return;
		// Position and rotation are set before SetActive, so the object is already in place on the
		// frame it becomes active.
		element.transform.position = transform.position;
		element.transform.rotation = Quaternion.identity;

		element.SetActive (true);
	}

}
