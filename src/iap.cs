/*
 * Checks network reachability and, if there is a connection, queries the purchase inventory
 * through components on the "GoogleIAB" object, then passes a result code to the errorMsgScript on
 * "ErrorMsg". The coroutine checkPurchaseStatus first sets the x position of "but_r" and
 * "restoreExp" to 500 and waits 0.4 seconds. It then waits for the listener's inventoryCheckFlg by
 * checking it once per frame.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class iap : MonoBehaviour
{
		public virtual void  Start (){}

		/// <summary>
		/// Returns true for any state other than NotReachable. This reports that a network exists,
		/// not that a server can be reached.
		/// </summary>
		public virtual bool  checkConnection (){
				bool ret = default(bool);
				if (Application.internetReachability != NetworkReachability.NotReachable) 
				{
						Debug.Log ("internet connection : YES");
					ret = true;
				} 
				else 
				{
						Debug.Log ("internet connection : NO");
						ret = false;
				}
				return ret;
		}
		/// <summary>
		/// Must be started with StartCoroutine. If any object it looks up by name is missing, Find
		/// returns null and the next access throws.
		/// </summary>
		public virtual IEnumerator checkPurchaseStatus (){
				int tp = 500;
				Vector3 temp = GameObject.Find ("but_r").transform.localPosition;
				temp.x = ((float)(tp));
				GameObject.Find ("but_r").transform.localPosition = temp;
				int tp2 = 500;
				Vector3 temp2 = GameObject.Find ("restoreExp").transform.localPosition;
				temp2.x = ((float)(tp2));
				GameObject.Find ("restoreExp").transform.localPosition = temp2;
				yield return new WaitForSeconds (0.4f);
				bool cnFlg = checkConnection ();
				if (cnFlg) 
				{
						// If purchaseFlg is false, no inventory query is made and code 6 is
						// reported.
						bool purchaseFlg = ((GoogleIABEventListener)(GameObject.Find ("GoogleIAB").GetComponent (typeof(GoogleIABEventListener)))).purchaseFlg;
						if (purchaseFlg) 
						{
								((fs_IABUIManager)(GameObject.Find ("GoogleIAB").GetComponent (typeof(fs_IABUIManager)))).QueryInventory ();
								bool inventoryCheckFlg = default(bool);
								bool inventoryFlg = false;
								int cnt = 0;
								((errorMsgScript)(GameObject.Find ("ErrorMsg").GetComponent (typeof(errorMsgScript)))).errorMsg (0);
								//wait for Check Finish
								while (true) 
								{
										// The listener must set inventoryCheckFlg after
										// QueryInventory. This method never resets it to false.
										inventoryCheckFlg = ((GoogleIABEventListener)(GameObject.Find ("GoogleIAB").GetComponent (typeof(GoogleIABEventListener)))).inventoryCheckFlg;
										if (inventoryCheckFlg) 
										{
												inventoryFlg = ((GoogleIABEventListener)(GameObject.Find ("GoogleIAB").GetComponent (typeof(GoogleIABEventListener)))).inventoryFlg;
												break;
										}
										cnt++;
										// Stops after 300 frames of waiting (about 5 s at 60 fps).
										// inventoryFlg then stays false, so a timeout reports code
										// 3, the same as an unowned inventory.
										if (cnt > 300) 
										{
												break;
										}
										yield return null;
								}
								if (inventoryFlg) 
								{
										((errorMsgScript)(GameObject.Find ("ErrorMsg").GetComponent (typeof(errorMsgScript)))).errorMsg (99);
								} 
								else 
								{
										((errorMsgScript)(GameObject.Find ("ErrorMsg").GetComponent (typeof(errorMsgScript)))).errorMsg (3);
								}

						} 
						else 
						{
								((errorMsgScript)(GameObject.Find ("ErrorMsg").GetComponent (typeof(errorMsgScript)))).errorMsg (6);
						}
						
				} 
				else 
				{
						((errorMsgScript)(GameObject.Find ("ErrorMsg").GetComponent (typeof(errorMsgScript)))).errorMsg (1);
				}
		}

		public virtual void  Main (){}
}
