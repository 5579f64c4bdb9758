/*
 * Records which required items are currently collected. Each caller of RegisterObject gets the
 * next free index, up to the amount given to the constructor.
 */
using UnityEngine;

public class CollectToOpenObjects  {
    
    private bool[] collectToOpenObjects;
    private int currentIndex = 0;

    public CollectToOpenObjects (int amountToOpen)
    {
        collectToOpenObjects = new bool[amountToOpen];
        for(int i = 0; i < amountToOpen; i++)
        {
            collectToOpenObjects[i] = false;
        }
    }

    /// <summary>
    /// Hands out 0, 1, 2 and so on in call order; after amountToOpen calls it logs a mismatch and
    /// returns -1.
    /// </summary>
    public int RegisterObject()
    {
        if (currentIndex < collectToOpenObjects.Length)
        {
            return currentIndex++;
        }

        Debug.Log ("amountToOpen and amount of objects to collect doesn't match!");
        return -1;
    }

    /// <summary>
    /// With amountToOpen 0 the array is empty and this returns true.
    /// </summary>
    public bool allItemsCollected()
    {
        foreach(bool b in collectToOpenObjects)
        {
            if (!b)
            {
                return false;
            }
        }

        return true;
    }

    public void Collected(int index, bool flag)
    {
        collectToOpenObjects[index] = flag;
    }
}
