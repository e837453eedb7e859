/*
 * A serializable class that holds one list of GameObject references.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GOList
{
    public List<GameObject> gameObjects;
}
