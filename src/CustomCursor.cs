/*
 * An empty Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour
{
	void Start ()
    {
	}
	
	void Update ()
    {
	}
}
