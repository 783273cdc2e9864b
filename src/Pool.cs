using UnityEngine;

public class Pool : MonoBehaviour
{
	public GameObject prefab;

	/// <summary>
	/// Reuses a hidden child, or makes a new copy of the prefab when every child is in use.
	/// </summary>
	public GameObject GetInstance()
	{
		foreach (Transform item in transform)
		{
			if (!item.gameObject.activeSelf)
			{
				item.gameObject.SetActive(true);
				return item.gameObject;
			}
		}
		GameObject instance = Object.Instantiate(prefab, transform);
		instance.SetActive(true);
		return instance;
	}
}
