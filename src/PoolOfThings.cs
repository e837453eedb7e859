/*
 * Keeps a singleton pool of reusable objects, grouped first by Thing category and then by prefab
 * index within that category's GOList. GetThing pops a stored LinkOfThings. When the stack is
 * empty, it instantiates the prefab, tells the new object its type and id, and hands it out.
 * ReturnObject moves an object to fixed coordinates and pushes it back. The typed overloads map
 * each enum onto its Thing category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolOfThings : MonoBehaviour {

    public static PoolOfThings instance;
    public List<GOList> poolThings;

    private List<List<Stack<LinkOfThings>>> things = new List<List<Stack<LinkOfThings>>>();

    void Awake()
    {
        if (instance != null && instance != this) Destroy(gameObject);
        else instance = this;

        // Needs poolThings to hold at least one GOList per Thing name, in enum order. Each prefab
        // gets its own empty stack.
        for(int i = 0; i < System.Enum.GetNames(typeof(Thing)).Length; ++i)
        {
            things.Add(new List<Stack<LinkOfThings>>());
            for(int j = 0; j < poolThings[i].gameObjects.Count; ++j)
            {
                things[i].Add(new Stack<LinkOfThings>());
            }
        }
    }

    public LinkOfThings GetThing(int thingType, int thingId)
    {
        if(things[thingType][thingId].Count <= 0)
        {
            // The new instance is pushed and then popped straight back, so OnInstantiate runs
            // exactly once per created object, before its first use.
            GameObject thing = Instantiate(poolThings[thingType].gameObjects[thingId], new Vector3(6009, 6009, 6009), Quaternion.identity);
            things[thingType][thingId].Push(thing.GetComponent<LinkOfThings>());
            things[thingType][thingId].Peek().OnInstantiate(thingType, thingId);
        }
        return things[thingType][thingId].Pop();
    }
    public void ReturnObject(int thingType, int thingId, LinkOfThings thing)
    {
        thing.transform.position = new Vector3(7008, 7008, 7008);
        things[thingType][thingId].Push(thing);
    }

    public LinkOfThings GetThing(Sound soundId)
    {
        return GetThing(Thing.sound, (int)soundId);
    }
    public LinkOfThings GetThing(PEffect effectId)
    {
        return GetThing(Thing.pEffect, (int)effectId);
    }
    public LinkOfThings GetThing(AEffect effectId)
    {
        return GetThing(Thing.aEffect, (int)effectId);
    }
    public LinkOfThings GetThing(AssortedThings assortedId)
    {
        return GetThing(Thing.assorted, (int)assortedId);
    }
    public LinkOfThings GetThing(Thing thingType, int thingId)
    {
        return GetThing((int)thingType, thingId);
    }
}
