// Stand-in for the Flurry analytics plug-in (the service is not had here): each event is printed.
using UnityEngine;

public class flurryEvent : MonoBehaviour {
	public virtual void logEvent(string eventName){
		Engine.Print("[flurry] " + eventName);
	}
}
