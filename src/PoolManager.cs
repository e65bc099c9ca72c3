/*
 * Sets a static PoolManager.Instance in Awake and, in Start, fills all seventeen Pooler entries.
 * Each Pooler creates inactive copies of its prefab. It treats an object as free while it is
 * inactive in the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour {

	public static PoolManager Instance;
	public Pooler Element0Pooler;
	public Pooler Element1Pooler;
	public Pooler Element2Pooler;
	public Pooler Element3Pooler;
	public Pooler Element4Pooler;
	public Pooler Element5Pooler;
	public Pooler Element6Pooler;
	public Pooler Element7Pooler;
	public Pooler Element8Pooler;
	public Pooler Element9Pooler;
	public Pooler CoinPooler;
	public Pooler BananaCoinPooler;
	public Pooler Candy1CoinPooler;
	public Pooler Candy2CoinPooler;
	public Pooler Candy3CoinPooler;
	public Pooler HillsPooler;
	public Pooler MountainPooler;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs after every Awake, so each Pooler is filled before gameplay code asks Instance for
	/// objects.
	/// </summary>
	void Start () {
		Element0Pooler.Start();
		Element1Pooler.Start();
		Element2Pooler.Start();
		Element3Pooler.Start();
		Element4Pooler.Start();
		Element5Pooler.Start();
		Element6Pooler.Start();
		Element7Pooler.Start();
		Element8Pooler.Start();
		Element9Pooler.Start();
		CoinPooler.Start();
		BananaCoinPooler.Start();
		Candy1CoinPooler.Start();
		Candy2CoinPooler.Start();
		Candy3CoinPooler.Start();
		HillsPooler.Start();
		MountainPooler.Start();
	}

}


[System.Serializable]
public class Pooler
{
	public GameObject pooledObject;
	public int pooledAmount;
	public List<GameObject> pooledObjects;
	public bool willGrow = true;

	public void Start()
	{
		// With no prefab, the serialized list is left as it is.
		if (pooledObject)
		{
			pooledObjects = new List<GameObject>();
			for (int i = 0; i < pooledAmount; i++)
			{
				GameObject obj = GameObject.Instantiate(pooledObject);
				obj.SetActive(false);
				pooledObjects.Add(obj);
			}
		}
	}

	/// <summary>
	/// Returns the first inactive object. If none is free and willGrow is set, it adds a new copy,
	/// whose active state follows the prefab. Otherwise it returns null, so callers must handle
	/// that.
	/// </summary>
	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}

		if (willGrow)
		{
			GameObject obj = GameObject.Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}

		return null;
	}

}
