/*
 * Scrolls the main camera sideways by mouse drag, within a range derived from a card count, and
 * treats a press and release with little horizontal movement as a tap. While the button is held,
 * Update moves the camera by each frame's drag through moveCamera. On release, a tap raycasts and
 * is dispatched by scene name; otherwise SmoothMove glides the camera on from the last frame's
 * drag. The static enableClick gates scrolling and is reloaded from collectionScript.enableScroll
 * at every press. Releasing Escape closes an open card or leaves the collection screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class touchScroll : MonoBehaviour
{
	
	GameObject mainCam;
	
	/// <summary>
	/// The camera's starting x is the left scroll limit.
	/// </summary>
	float mainCamXmin;
	float mainCamXmax;
	float mainCamY;
	float mainCamZ;
	
	[NonSerialized]
	static public bool enableClick;
	/// <summary>
	/// Stays true from press to release unless horizontal movement exceeds 10 pixels.
	/// </summary>
	bool tapC;
	float clickPosX;
	
	bool ClickFlag;
	float smoothMove;
	float smoothVar;
	
	
	
	public GameObject targetObject;
	
	public void Start(){
		
		enableClick = true;
		
		mainCam = GameObject.Find("Main Camera");
		
		mainCamXmin = mainCam.transform.position.x;
		// Integer division runs before the float cast. Counts 13 and 14 both give (2)*2.8+1.2 =
		// 6.8, and 11 or 12 give 4.0. Counts below 9 give a negative step.
		int[] count =GameObject.Find("cardScript").GetComponent<card>().cardTNum();
		if(count[5]%2 == 0)
			mainCamXmax = 1.2f + (float)((count[5]-10)/2)*2.8f;
		else
			mainCamXmax = 1.2f + (float)((count[5]-9)/2)*2.8f;
		Debug.Log(mainCamXmax);
		mainCamY = mainCam.transform.position.y;
		mainCamZ = mainCam.transform.position.z;
		
		smoothVar = 2f;
		
	}
	
	
	public void Update()
	{
		
		if (Input.GetMouseButtonDown(0)){
			
			tapC = true;			
			clickPosX = Input.mousePosition.x;
			
			ClickFlag = true;
			
			// Overwritten at each press, so any other value lasts only until the next press.
			enableClick = collectionScript.enableScroll;
						
		}
			
		// Read on key release, so one press gives one back action.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			
			PushBackKey();
			
		}
		
		
		if(ClickFlag){
			
			// Only horizontal movement counts, so a vertical drag stays a tap.
			if(!(Mathf.Abs(Input.mousePosition.x - clickPosX) <=10))
				tapC = false;
			

			if(enableClick){

		    	// Example: a 30 pixel move at 60 fps gives 60, then moveCamera scales it by
		    	// deltaTime*0.4 to about 0.4 units. Dragging right moves the camera left.
		    	smoothMove = (Input.mousePosition.x - clickPosX)*smoothVar;
		    	moveCamera(smoothMove);
		
		    	// With enableClick true, this makes the 10-pixel test above compare against the
		    	// previous frame, not the press point.
		    	clickPosX = Input.mousePosition.x;
			}
									
		}
		
		
		    if (Input.GetMouseButtonUp(0)){
				
				ClickFlag = false;
						    	
				if(tapC){
	
	    			tapAction();

				}else if(enableClick){

		    		// Uses only the last frame's drag. Example: 60*0.0167*2 is about 2 units over
		    		// 0.3 s. A still final frame gives no glide.
		    		smoothMove *= Time.deltaTime*smoothVar;
		    		
		    		Vector3 startP = new Vector3(mainCam.transform.position.x, mainCamY, mainCamZ);
		    		Vector3 endP = new Vector3(mainCam.transform.position.x - smoothMove, mainCamY, mainCamZ);
		    			    			
		    		StartCoroutine(SmoothMove(startP, endP, 0.3f));
				}
				
		    	
			}
				
	}
	
	/// <summary>
	/// If a step would cross a limit, the camera snaps to that limit.
	/// </summary>
	public void moveCamera(float moveX){
		
		moveX *= Time.deltaTime*0.4f;
		
		if(mainCam.transform.position.x - moveX < mainCamXmin){
			
			Vector3 moveC = mainCam.transform.position;
			moveC.x = mainCamXmin;
			mainCam.transform.position = moveC;
		
		}else if(mainCam.transform.position.x - moveX > mainCamXmax){
				
			Vector3 moveC = mainCam.transform.position;
			moveC.x = mainCamXmax;
			mainCam.transform.position = moveC;
			
		}else{
		
		    Vector3 moveC = mainCam.transform.position;
		    moveC.x =  mainCam.transform.position.x - moveX;
		    mainCam.transform.position = moveC;
		    
		}
	}
	
	/// <summary>
	/// t grows by deltaTime/seconds and SmoothStep eases it. The loop ends once t passes 1, where
	/// SmoothStep clamps to 1. Earlier glides are not stopped, so overlapping ones each write the
	/// position every frame.
	/// </summary>
	public IEnumerator SmoothMove (Vector3 startpos, Vector3 endpos, float seconds) {
		
		float t = 0;
		while(t <= 1.0){
			
		    t += Time.deltaTime/seconds;
		    mainCam.transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
			
			if(mainCam.transform.position.x < mainCamXmin){
				
				Vector3 moveC = mainCam.transform.position;
				moveC.x = mainCamXmin;
				mainCam.transform.position = moveC;
				
			}else if(mainCam.transform.position.x > mainCamXmax){
				
				Vector3 moveC = mainCam.transform.position;
				moveC.x = mainCamXmax;
				mainCam.transform.position = moveC;
				
			}
			
		    yield return null;
		}
		
	}
	
	public void tapAction(){
		
		GameObject targetObj = null;
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if(Physics.Raycast(ray,out hit)){
		    targetObj = hit.transform.gameObject;
		
			findScene(targetObj.name);		    

		}
		
	}

	public void findScene(string tapObjName){
		
		string sceneName = Application.loadedLevelName;
		
		// Scenes not listed here ignore taps.
		if(sceneName == "collection"){
		
			StartCoroutine(targetObject.GetComponent<tTarget_collection>().tapObject(tapObjName));
			
		}else if (sceneName == "map"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject(tapObjName));
			
		//宝箱
		}else if (sceneName == "treasure"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_treasure>().tapObject(tapObjName));
			
		}else if (sceneName == "select"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_select>().tapObject(tapObjName));
		    
			
		}else if (sceneName == "status"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_status>().tapObject(tapObjName));
			
		}
		
		
		
	}

	public void PushBackKey(){
		
		// Back acts only while the collection handler allows it: "but_ok" if a card is open,
		// otherwise "return".
		if(targetObject.GetComponent<tTarget_collection>().GetEnableBool()){
		
			if(!GameObject.Find("collectionScript").GetComponent<collectionScript>().GetCardOpenFlg()){
				StartCoroutine(targetObject.GetComponent<tTarget_collection>().tapObject("return"));
				
			}else{
				
				StartCoroutine(targetObject.GetComponent<tTarget_collection>().tapObject("but_ok"));	
				
			}
			
		}
			
	}
}
