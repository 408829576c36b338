using System;
using UnityEngine;

[Serializable]
public class voiceTable : MonoBehaviour
{
	
	
	// Use this for initialization
	public void Start ()
	{
		
		
		
	}
	

}
