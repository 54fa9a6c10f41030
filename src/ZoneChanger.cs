/*
 * Invokes OnEnter or OnExit when a collider tagged Player enters or leaves this trigger; other
 * tags are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class ZoneChanger : MonoBehaviour
{
    public UnityEvent OnEnter;

    public UnityEvent OnExit;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            OnEnter.Invoke();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            OnExit.Invoke();
        }
    }
}
