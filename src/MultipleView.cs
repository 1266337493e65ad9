/*
 * Shows only Views[index]; an out-of-range index such as -1 hides them all.
 */
using UnityEngine;

public class MultipleView : MonoBehaviour
{
	public GameObject[] Views;
	
	public void init(int index)
	{
		for(int i = 0; i < Views.Length; i++)
		{
			Views[i].SetActive(i == index);
		}
	}
}
