/*
 * Holds an ordered list of chapters assigned on the component.
 */
using System.Collections.Generic;
using UnityEngine;

public class Part : MonoBehaviour {
	public List<Chapter> chapters;
}
