/*
 * Holds a serialized list of start point transforms and has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartPoints : MonoBehaviour
{
	public List<Transform> startPoints;
}
