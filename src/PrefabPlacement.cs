/*
 * Holds placement settings and a list of prefabs and placed objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabPlacement : MonoBehaviour {

public float placeSize;
public float placeAmount = 3f;
public GameObject[] prefabsToPlace;
public List<GameObject> objectList;

}
