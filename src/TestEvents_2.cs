/*
 * Subscribes to MSG_START in Start and unsubscribes in OnDestroy, logging this object's name and
 * the Person's name on each broadcast.
 */
using UnityEngine;

public class TestEvents_2 : MonoBehaviour
{
    private void Start()
    {
        Messenger.AddListener<Person>("MSG_START", OnStartCall);
    }

    void OnStartCall(Person arg1)
    {
        Debug.LogError(" name : " + gameObject.name + "  arg :  " + arg1.Name);
    }

    void Update()
    {

    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<Person>("MSG_START", OnStartCall);
    }

}
