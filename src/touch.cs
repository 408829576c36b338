/*
 * Sends taps and the back key to scene-specific handler components on targetObject. Update finds
 * taps (each touch on the frame it begins on multi-touch devices, otherwise a left mouse press).
 * tapAction casts a ray from that screen point and passes the hit object's name to findScene.
 * findScene picks the tTarget_* component that matches the loaded scene's name. Releasing Escape
 * calls PushBackKey, which picks a back action for the current scene, usually by sending a button
 * name such as "return" to the same handler. lastTouch is state shared by Update and tapAction.
 */
using System;
using UnityEngine;

[Serializable]
public class touch : MonoBehaviour
{
	
	public GameObject targetObject;
	/// <summary>
	/// Written by Update just before each tapAction call and read there for the ray's screen
	/// position, so tapAction depends on Update having stored the touch first.
	/// </summary>
	Touch lastTouch;
	bool supportsMultiTouch;
	
	public void Start()
	{
		// Read once, so the choice between the touch path and the mouse path is fixed for this
		// component's lifetime.
		supportsMultiTouch = Input.multiTouchEnabled;
		// Time.timeScale is global and survives scene loads, so this clears a pause of 0 left by
		// PushBackKey in "shugyou".
		Time.timeScale = 1;
	}
	
	
	public void Update()
	{
		
		// On multi-touch devices each touch runs a tap raycast once, on the frame it begins.
		if(supportsMultiTouch){
			
			int count = Input.touchCount;
			if(count>0){
				
				// Several touches that begin on the same frame each trigger their own raycast and
				// dispatch.
				for (int i =0; i < count;i++){
					lastTouch = Input.GetTouch(i);
					if(lastTouch.phase == TouchPhase.Began) tapAction();	
				}
			}
		}else if(Input.GetMouseButtonDown(0)){
					
			tapAction();
		}
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			
			PushBackKey();
			
		}
	}
	
	public void tapAction(){
		
		GameObject targetObj = null;
		RaycastHit hit = new RaycastHit();
		// Uses lastTouch, the touch last stored by Update, so the ray follows that touch's position;
		// without multi-touch, the mouse position.
		Ray ray = Camera.main.ScreenPointToRay(supportsMultiTouch ? (Vector3)lastTouch.position : Input.mousePosition);
		
		// A miss does nothing; otherwise only the first collider along the ray counts.
		if(Physics.Raycast(ray,out hit)){
		    targetObj = hit.transform.gameObject;
			

		    Debug.Log(targetObj.name);
			findScene(targetObj.name);		    

		}
		
	}

	public void findScene(string tapObjName){
		
		// Scene names are matched as exact strings; a scene not listed here ignores taps.
		string sceneName = Application.loadedLevelName;
		
		if(sceneName == "title"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_title>().tapObject(tapObjName));
			
		}else if (sceneName == "map"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject(tapObjName));
			
		}else if (sceneName == "shugyou"){
			
			// Called directly here, not started with StartCoroutine as in the other scenes.
			targetObject.GetComponent<tTarget_game>().tapObject(tapObjName);
			
			return;
			
		//宝箱
		}else if (sceneName == "treasure"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_treasure>().tapObject(tapObjName));
			
		}else if (sceneName == "select"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_select>().tapObject(tapObjName));
			
		}else if (sceneName == "status"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_status>().tapObject(tapObjName));
			
		}else if (sceneName == "table"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_table>().tapObject(tapObjName));
			
		}
		
		
		
	}

	public void PushBackKey(){
		
		string sceneName = Application.loadedLevelName;
		
		if(sceneName == "title"){
			// Application.Quit has no effect in the Unity editor.
			Application.Quit();	
			
		}else if (sceneName == "map"){
			 
			// Back is ignored while the map handler reports clicks disabled. Otherwise the first
			// matching state wins: the daily bonus open sends "but_recieve", a purchase open sends
			// "but_qAni", no Dan flag sends "return", and anything else sends "but_closeAni".
			if(targetObject.GetComponent<tTarget_map>().GetEnableClick()){
				
				if(GameObject.Find("ScriptMap").GetComponent<mapScript>().GetOpenDailyBonus()){
				
					StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject("but_recieve"));
						
				}else if(targetObject.GetComponent<tTarget_map>().GetOpenPurchaseFlg()){
						
					StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject("but_qAni"));
						
					return;
					
				}else if(!targetObject.GetComponent<tTarget_map>().GetOpenDanFlg()){
				
					
					StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject("return"));			

				}else{
						
					StartCoroutine(targetObject.GetComponent<tTarget_map>().tapObject("but_closeAni"));
				
				}
				
		
			}
				
		}else if (sceneName == "shugyou"){
			
			// The "miss" and "fin" phases are checked first, so back toggles pause only in other
			// phases.
			if(targetObject.GetComponent<tTarget_game>().GetStagePhase() == "miss"){
			
				targetObject.GetComponent<tTarget_game>().returnGameBack();
			
			}else if(targetObject.GetComponent<tTarget_game>().GetStagePhase() == "fin"){
				
				StartCoroutine(targetObject.GetComponent<tTarget_game>().returnMap());
				
			}else{
				
				// Update still runs at timeScale 0, so a second back press can resume: it moves
				// PausePlaneBlack to x 1000 and restores timeScale 1 and clicks.
				if(targetObject.GetComponent<tTarget_game>().GetPauseFlg()){
				
					tTarget_game.enableClick = true;
					
					Vector3 posAC = GameObject.Find("PausePlaneBlack").transform.localPosition;
					posAC.x = 1000;
					GameObject.Find("PausePlaneBlack").transform.localPosition = posAC;
					
					
					Time.timeScale = 1;
					
				}else{
					
					tTarget_game.enableClick = false;
					
					Vector3 posAC = GameObject.Find("PausePlaneBlack").transform.localPosition;
					posAC.x = 0;
					GameObject.Find("PausePlaneBlack").transform.localPosition = posAC;
					
					Time.timeScale = 0;
					
				}

			}
			
			return;
			
		//宝箱
		}else if (sceneName == "treasure"){
			
				
			
			// All three must hold. The two treasureScript flags are read from this GameObject, not
			// from targetObject.
			if(!targetObject.GetComponent<tTarget_treasure>().GetOpenChestFlg()
			   && !GetComponent<treasureScript>().GetAnimationBtnPlaying()
			   && GetComponent<treasureScript>().GetOpenBoxAnimationFlg()){
				
				StartCoroutine(targetObject.GetComponent<tTarget_treasure>().tapObject("but_quit_ani"));	
				
			}
			


		}else if (sceneName == "select"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_select>().tapObject("return"));
			
		}else if (sceneName == "status"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_status>().tapObject("return"));
			
		}else if (sceneName == "table"){
			
			StartCoroutine(targetObject.GetComponent<tTarget_table>().tapObject("return"));
		}
		
		
		
	}
	
}
