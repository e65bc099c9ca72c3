/*
 * Sets this object's mesh material to match the scenery of the active monster. OnEnable applies it
 * at once if a monster already exists. Otherwise Update checks every frame until a monster
 * appears, then sets mSet so the check stops.
 */
using UnityEngine;

public class SetMaterial : MonoBehaviour
{
	public Material mNormalMaterial;
	public Material mUnicornMaterial;
	public Material mIceMaterial;
	public Material mSteppeMaterial;
	public bool mSet;


	public void Update()
	{
		// mSet is never cleared here, so a later monster change is picked up only when OnEnable
		// runs again.
		if (!mSet && CharacterSelect.Instance && CharacterSelect.Instance.mActiveMonsterInstance)
		{
			Set(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mScenery);
			mSet = true;
		}
	}

	public void OnEnable()
	{      
		if (CharacterSelect.Instance && CharacterSelect.Instance.mActiveMonsterInstance)
		{
			Set(CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mScenery);
		}
	}

	public void Set(Scenery scenery)
	{
		switch (scenery)
		{
		case Scenery.normal:
			GetComponent<MeshRenderer>().material = mNormalMaterial;
			break;
		// The football scenery leaves the current material unchanged.
		case Scenery.football:
			break;
		case Scenery.unicorn:
			GetComponent<MeshRenderer>().material = mUnicornMaterial;
			break;
		case Scenery.ice:
			GetComponent<MeshRenderer>().material = mIceMaterial;
			break;
		case Scenery.steppe:
			GetComponent<MeshRenderer>().material = mSteppeMaterial;
			break;
		default:
			break;
		}
	}
}
