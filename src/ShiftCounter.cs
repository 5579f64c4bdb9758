/*
 * Counts completed shifts. It registers with ShiftController in Start, increments currentShifts on
 * each ShiftOccured, and notifies its own listeners after every increment.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShiftCounter : MonoBehaviour, IShiftListener
{

    private static ShiftCounter instance;

    public int currentShifts
    {
        get; set;
    }

    private static LinkedList<IShiftCounterListener> shiftCounterListeners = null;

    void Awake()
    {
        // The condition replaces the stored instance with each newly woken counter, so the latest
        // one wins.
        if(instance == null || instance != this)
        {
            instance = this;
        }

        // The static list is rebuilt on every wake, dropping earlier listeners, so listeners must
        // register afterwards, as ShiftLimit does in Start.
        shiftCounterListeners = new LinkedList<IShiftCounterListener>();
    }

    public static ShiftCounter getInstance()
    {   
        return instance;
    }

    void Start()
    {
        ShiftController.getInstance().AddListener(this);
    }

    public void AddListener(IShiftCounterListener listener)
    {
        shiftCounterListeners.AddLast(listener);
    }

    public void ShiftOccured()
    {
        currentShifts++;
        NotifyCounterChanged();
    }

    private void NotifyCounterChanged()
    {
        foreach(IShiftCounterListener l in shiftCounterListeners)
        {
            l.ShiftCountChanged();
        }
    }

}
