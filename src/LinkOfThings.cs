/*
 * Tags a pooled object with its category and id so it can return itself to PoolOfThings, and fires
 * onInstantiate once when the pool first creates it.
 */
using UnityEngine;
using UnityEngine.Events;

public class LinkOfThings : MonoBehaviour {

    public MonoBehaviour mainScript;
    public UnityEvent onInstantiate;

    /// <summary>
    /// These stay -1 until the pool calls OnInstantiate.
    /// </summary>
    private int myThingType = -1, myThingId = -1;

    public void OnInstantiate(int typeId, int thingId)
    {
        myThingType = typeId;
        myThingId = thingId;
        if (onInstantiate != null) onInstantiate.Invoke(); 
    }

    public void ReturnToPool()
    {
        PoolOfThings.instance.ReturnObject(myThingType, myThingId, this);
    }

    public MonoBehaviour MainScript { get { return mainScript; } }
}
