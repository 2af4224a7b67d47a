/*
 * An event bus keyed by event-name strings: listeners subscribe with a callback of zero to three
 * typed arguments, and Broadcast calls every callback stored under that name. All four classes
 * share MessengerInternal.eventTable, so one name maps to one delegate whose type fixes the
 * signature. Each generic class is its own static type per type-argument list but still reads and
 * writes that same table. Add and remove grow or shrink a multicast delegate, and
 * MessengerInternal hooks run before each change and before every broadcast.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
    // Helper class that returns dictionary of events that need to be dispatched.
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    // Adds function to the Messenger so that it will be called when eventType is dispatched.
    public static void AddListener (string eventType, Callback handler)
    {
        MessengerInternal.OnListenerAdding (eventType, handler);
        // Delegate + builds a multicast delegate that is called in subscription order, and
        // combining with a null value yields just the handler. The explicit cast throws
        // InvalidCastException if the stored delegate has another signature.
        eventTable[eventType] = (Callback)eventTable [eventType] + handler;
    }

    // Removes function from the Messanger so that from now on it will not be called when eventType is dispathced.
    public static void RemoveListener (string eventType, Callback handler)
    {
        MessengerInternal.OnListenerRemoving (eventType, handler);
        // Delegate - drops the last matching occurrence of handler. Removing the only subscriber
        // leaves null, and OnListenerRemoved drops the entry; an absent handler changes nothing.
        eventTable[eventType] = (Callback)eventTable [eventType] - handler;
        MessengerInternal.OnListenerRemoved (eventType);
    }
	
    // Dispatches event.
    // All functions registered to get this event will be called.
    public static void Broadcast (string eventType)
    {
        // The mode is passed only to the OnBroadcasting hook.
        Broadcast (eventType, MessengerInternal.DEFAULT_MODE);
    }
	
    // Dispatches event.
    // All functions registered to get this event will be called.
    public static void Broadcast (string eventType, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting (eventType, mode);
		
        Delegate d;
        // A name with no entry is skipped here. A stored delegate of another signature fails the
        // as cast and reaches the throw below.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback callback = d as Callback;
			
            if (callback != null) {
                // Handlers run synchronously in subscription order, and an exception in one stops
                // those after it.
                callback();
            } else {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
	
}

// Generic version for type safety
public static class Messenger<T>
{
    /// <summary>
    /// This is the same table the non-generic Messenger uses, so a name registered here with
    /// Callback&lt;T&gt; cannot also be broadcast with no argument.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
    public static void AddListener (string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerAdding (eventType, handler);
        eventTable [eventType] = (Callback<T>)eventTable [eventType] + handler;
    }

	
    public static void RemoveListener (string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerRemoving (eventType, handler);
        eventTable [eventType] = (Callback<T>)eventTable [eventType] - handler;
        MessengerInternal.OnListenerRemoved (eventType);
    }
	
    public static void Broadcast (string eventType, T arg1)
    {
        Messenger<T>.Broadcast (eventType, arg1, MessengerInternal.DEFAULT_MODE);
    }
	
    public static void Broadcast (string eventType, T arg1, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting (eventType, mode);
		
        Delegate d;
        // Lookup and type check mirror the non-generic Broadcast, and T must match the listener's
        // T. For example, listening with Callback<float> and broadcasting through Messenger<int>
        // throws.
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback<T> callback = d as Callback<T>;
			
            if (callback != null) {
                callback (arg1);
            } else {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
	
}

// Generic version for type safety
public static class Messenger<T, U>
{
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
    /// <summary>
    /// Two-argument form; EnemyBlood subscribes showKillEnemyMsg through it with string and int.
    /// </summary>
    public static void AddListener (string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerAdding (eventType, handler);
        eventTable [eventType] = (Callback<T, U>)eventTable [eventType] + handler;
    }

	
    public static void RemoveListener (string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerRemoving (eventType, handler);
        eventTable [eventType] = (Callback<T, U>)eventTable [eventType] - handler;
        MessengerInternal.OnListenerRemoved (eventType);
    }
	
    public static void Broadcast (string eventType, T arg1, U arg2)
    {
        Messenger<T, U>.Broadcast (eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }
	
    public static void Broadcast (string eventType, T arg1, U arg2, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting (eventType, mode);
		
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d)) {
            Callback<T, U> callback = d as Callback<T, U>;
			
            if (callback != null) {
                callback (arg1, arg2);
            } else {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}

// Generic version for type safety
public static class Messenger<T, U, V>
{
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
    public static void AddListener (string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding (eventType, handler);
        eventTable [eventType] = (Callback<T, U, V>)eventTable [eventType] + handler;
    }

	
    public static void RemoveListener (string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving (eventType, handler);
        eventTable [eventType] = (Callback<T, U, V>)eventTable [eventType] - handler;
        MessengerInternal.OnListenerRemoved (eventType);
    }
	
    public static void Broadcast (string eventType, T arg1, U arg2, V arg3)
    {
        Messenger<T, U, V>.Broadcast (eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
    }
	
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);

        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            // Argument types and order must match the listener's Callback<T, U, V> exactly.
            Callback<T, U, V> callback = d as Callback<T, U, V>;

            if (callback != null)
            {
                callback(arg1, arg2, arg3);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}
