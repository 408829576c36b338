/*
 * A Unity button that runs connection actions: opening store links, starting a purchase or
 * restore, and logging events. When androidApp is set, a press plays the click animation and runs
 * the action 0.6 s later. Otherwise the button must be held for more than three seconds. During
 * the hold, a marker object found in Start sits above the button, and Update fires the action.
 * Releasing the button or firing the action parks the marker at local x 100. Each action first
 * checks reachability, and with no network it shows an error object and reloads the map scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ConnectButton : MonoBehaviour
{
    public bool androidApp;
    public bool connectLink;
    public bool connectBuy;
    public bool connectRestore;
    public bool link01;
    public bool link02;
    private float startTime;
    private bool downBool;
    private GameObject tsR;

    /// <summary>
    /// Unity runs this as a coroutine because it returns IEnumerator. In the held path it only
    /// records downBool and startTime for Update to read.
    /// </summary>
    public virtual IEnumerator OnMouseDown()
    {
        if (this.androidApp)
        {
            this.GetComponent<Animation>().Play("click");
            yield return new WaitForSeconds(0.6f);
            this.connectAction();
        }
        else
        {
            this.downBool = true;
            // Position is a struct, so it is copied, edited and written back. The marker ends at
            // the button's x and 1.1 units above its y.
            Vector3 markerPos = this.tsR.transform.position;
            markerPos.x = this.transform.position.x;
            this.tsR.transform.position = markerPos;
            markerPos = this.tsR.transform.position;
            markerPos.y = this.transform.position.y + 1.1f;
            this.tsR.transform.position = markerPos;
            this.GetComponent<Animation>().Play("click");
            this.startTime = Time.time;
        }
    }

    public virtual void OnMouseUp()
    {
        // Letting go before the three seconds pass cancels the hold.
        this.downBool = false;
        Vector3 markerPos = this.tsR.transform.localPosition;
        markerPos.x = 100;
        this.tsR.transform.localPosition = markerPos;
    }

    public virtual void Start()
    {
        // Start must run before any press, because tsR is used unchecked in the mouse handlers and
        // in connectAction.
        this.tsR = GameObject.Find("3secRule");
    }

    public virtual void Update()
    {
        if (this.downBool)
        {
            float num = Time.time - this.startTime;
            // Fires only once the elapsed time exceeds 3, so a press at 10.0 fires on an Update at
            // 13.02, while exactly 3.0 does not. Because connectAction clears downBool, each hold
            // fires at most once.
            if (!(num <= 3))
            {
                this.connectAction();
            }
        }
    }

    public virtual void connectAction()
    {
        this.downBool = false;
        Vector3 markerPos = this.tsR.transform.localPosition;
        markerPos.x = 100;
        this.tsR.transform.localPosition = markerPos;
        // With no reachability none of the flags below are acted on, and only the error coroutine
        // starts.
        if (!this.checkConnection())
        {
            this.StartCoroutine(this.errorConnection());
            return;
        }
        // The flags are independent, so if several are true, each of their actions runs in this
        // order.
        if (this.connectLink)
        {
            Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID");
        }
        if (this.connectBuy)
        {
            int num3 = 100;
            // The iap_OK object is moved to local x 100 before the purchase is requested.
            Vector3 vector3 = GameObject.Find("iap_OK").transform.localPosition;
            float num4 = (float) num3;
            vector3.x = num4;
            Vector3 vector4 = GameObject.Find("iap_OK").transform.localPosition = vector3;
            Debug.Log("connectBuy");
            string str = this.purName();
            ((fs_IABUIManager) GameObject.Find("GoogleIAB").GetComponent(typeof(fs_IABUIManager))).PurchaseRealProduct(str);
            this.StartCoroutine_Auto(((tTarget_map) GameObject.Find("tTarget_map").GetComponent(typeof(tTarget_map))).jumpOutofDan("but_closeAni"));
        }
        if (this.connectRestore)
        {
            int num6 = 100;
            Vector3 localPosition = GameObject.Find("iap_OK").transform.localPosition;
            float num7 = (float) num6;
            localPosition.x = num7;
            Vector3 vector6 = GameObject.Find("iap_OK").transform.localPosition = localPosition;
            Debug.Log("connectRestore");
            this.StartCoroutine_Auto(((tTarget_map) GameObject.Find("tTarget_map").GetComponent(typeof(tTarget_map))).jumpOutofDan("but_closeAni"));
        }
        if (this.link01)
        {
            ((flurryEvent) GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("GooglePlay_plusminus");
            Application.OpenURL("market://details?id=YOUR_PLUSMINUS_APP_ID");
        }
        if (this.link02)
        {
            ((flurryEvent) GameObject.Find("FlurryEvent").GetComponent(typeof(flurryEvent))).logEvent("GooglePlay_3Dzukei");
            Application.OpenURL("market://details?id=YOUR_3DZUKEI_APP_ID");
        }
    }

    public virtual string purName()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset or out-of-range selection
        // leaves str null.
        int num = PlayerPrefs.GetInt("selectKiroku");
        string str = null;
        int num2 = num;
        if (num2 == 1)
        {
            str = "com.solvotor.kukuglobal.01_open";
        }
        else if (num2 == 2)
        {
            str = "com.solvotor.kukuglobal.02_open";
        }
        else if (num2 == 3)
        {
            str = "com.solvotor.kukuglobal.03_open";
        }
        return str;
    }

    public virtual bool checkConnection()
    {
        bool flag;
        // Any reachability other than NotReachable counts as connected.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("confirmed internet connection");
            flag = true;
        }
        else
        {
            Debug.Log("no internet connection");
            flag = false;
        }
        return flag;
    }

    public virtual IEnumerator errorConnection()
    {
        // Shows PObject by moving it to local x 0, then after 1.6 s loads the map scene, replacing
        // the current one.
        Vector3 pObjectPos = GameObject.Find("PObject").transform.localPosition;
        pObjectPos.x = 0;
        GameObject.Find("PObject").transform.localPosition = pObjectPos;
        yield return new WaitForSeconds(1.6f);
        Application.LoadLevel("map");
    }
}
