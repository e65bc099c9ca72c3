using UnityEngine;

public class OneTimeSpawner : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Spawn ();

	}

	/// <summary>
	/// Picks one of ten equally likely values and places a pooled element at this spawner's
	/// position.
	/// </summary>
	public void Spawn()
	{
		GameObject _element = null;
		int _random = Random.Range (0, 10);

		if(_random == 0)
		{
			_element = PoolManager.Instance.Element0Pooler.GetPooledObject ();
		}
		else if(_random == 1)
		{
			_element = PoolManager.Instance.Element1Pooler.GetPooledObject ();
		}
		else if(_random == 2)
		{
			_element = PoolManager.Instance.Element2Pooler.GetPooledObject ();
		}
		else if(_random == 3)
		{
			_element = PoolManager.Instance.Element3Pooler.GetPooledObject ();
		}
		else if(_random == 4)
		{
			_element = PoolManager.Instance.Element4Pooler.GetPooledObject ();
		}
		else if(_random == 5)
		{
			_element = PoolManager.Instance.Element5Pooler.GetPooledObject ();
		}
		else if(_random == 6)
		{
			_element = PoolManager.Instance.Element6Pooler.GetPooledObject ();
		}
		else if(_random == 7)
		{
			_element = PoolManager.Instance.Element7Pooler.GetPooledObject ();
		}
		else if(_random == 8)
		{
			_element = PoolManager.Instance.Element8Pooler.GetPooledObject ();
		}
		else if(_random == 9)
		{
			_element = PoolManager.Instance.Element9Pooler.GetPooledObject ();
		}

		// Nothing is placed when the chosen pool returns null because it has no free object.
		if (_element == null)
			return;
		_element.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		_element.transform.rotation = Quaternion.identity;

		_element.SetActive (true);
	}

}
