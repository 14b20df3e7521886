/*
 * Keeps one GameObject from items active at a time. PickItem hides the previous pick and shows the
 * requested one.
 */
using UnityEngine;

public class ItemSelector : MonoBehaviour
{
	public GameObject[] items;

	private int _currentItemIndex;

	void Start ()
	{
	}
	public GameObject PickItem(int index)
	{
		// A negative index returns null and changes nothing, while an index past the end throws.
		if(index <0)
			return null;

		if(index >= items.Length || items.Length == 0)
		{
			Debug.Log("ItemSelector > Picking item index out of range");
			throw new System.IndexOutOfRangeException("ItemSelector > Picking item index out of range");
		}

		// _currentItemIndex starts at 0, so the first call hides items[0].
		items[_currentItemIndex].gameObject.SetActive(false);

		items[ index ].gameObject.SetActive(true);
		_currentItemIndex = index;

		return items[ index ];
	}
}
