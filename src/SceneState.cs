/*
 * Singleton kept across scene loads that holds the previous scene name, starting empty.
 */
using UnityEngine;

public class SceneState : MonoBehaviour
{
	public string PreviousScene;
	public static SceneState Instance;

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
			PreviousScene = string.Empty;
		}
	}
}
