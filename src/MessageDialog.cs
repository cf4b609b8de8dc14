/*
 * MonoBehaviour whose Start and Update methods have empty bodies, so it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageDialog : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
