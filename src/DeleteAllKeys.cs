/*
 * Clears every saved PlayerPrefs key as soon as this object wakes.
 */
using UnityEngine;

public class DeleteAllKeys : MonoBehaviour
{
    void Awake()
    {
        PlayerPrefs.DeleteAll();
    }

    void Update()
    {
    }
}
