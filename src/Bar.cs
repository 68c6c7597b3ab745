/*
 * Shows a segmented bar: setting Fill to n shows the first n background children and hides the
 * rest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent(typeof(GridLayoutGroup))]
public class Bar : MonoBehaviour
{
	private int fill;

	public int total = 20;
	public GameObject[] childsBgs;
	public int Fill
	{
		get { return fill; }
		set
		{
			fill = value;
			for (int i = 0; i < childsBgs.Length; i++)
			{
				childsBgs[i].SetActive(i < fill);
			}
		}
	}

	private void Start ()
	{
		// Resets only the field. The children keep their current active state.
		fill = 0;
	}


}
