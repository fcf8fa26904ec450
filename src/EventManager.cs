/*
 * Singleton message bus that maps event names to UnityEvents: listeners register by name, and
 * TriggerEvent invokes every listener registered under that name. StartListening and TriggerEvent
 * use Instance directly, so an EventManager must have run Awake first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
  private Dictionary<string, UnityEvent> eventDictionary = new Dictionary<string, UnityEvent>();
  public static EventManager Instance = null;

  private void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else if (Instance != this)
    {
      Destroy(gameObject);
    }
  }

  public static void StartListening(string eventName, UnityAction listener)
  {
    UnityEvent thisEvent = null;
    // The UnityEvent for a name is created by its first listener.
    if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
    {
      thisEvent.AddListener(listener);
    }
    else
    {
      thisEvent = new UnityEvent();
      thisEvent.AddListener(listener);
      Instance.eventDictionary.Add(eventName, thisEvent);
    }
  }

  public static void StopListening(string eventName, UnityAction listener)
  {
    // A destroyed Unity object compares equal to null, so this return lets listeners unsubscribe
    // during teardown.
    if (Instance == null)
    {
      return;
    }
    UnityEvent thisEvent = null;
    if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
    {
      thisEvent.RemoveListener(listener);
    }
  }

  public static void TriggerEvent(string eventName)
  {
    UnityEvent thisEvent = null;
    // Names with no listeners are ignored.
    if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
    {
      thisEvent.Invoke();
    }
  }
}
