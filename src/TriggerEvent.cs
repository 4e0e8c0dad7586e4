/*
 * In Awake, when triggerOnStart is set, fires this object's EventHelper event.
 */
using UnityEngine;
public class TriggerEvent : MonoBehaviour
{
	public bool triggerOnStart = true;
	void Awake(){
		if(triggerOnStart){
			gameObject.GetComponent<EventHelper>().SendEvent();
		}
	}
}
