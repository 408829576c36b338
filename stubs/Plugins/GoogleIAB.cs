// Stand-in for the Google Play billing plug-in (the store is not had here). It answers unpaid: it
// supports billing, owns only the products that a test's own call puts in ownedProducts, and
// refuses every purchase.
using System.Collections.Generic;
using UnityEngine;

public class fs_IABUIManager : MonoBehaviour {
	public static readonly HashSet<string> ownedProducts = new HashSet<string>();

	// Asks whether the store owns the selected slot's product.
	public virtual void QueryInventory(){
		GoogleIABEventListener listener = GetComponent<GoogleIABEventListener>();
		string product = GameObject.Find("but_buy").GetComponent<ConnectButton>().purName();
		listener.inventoryFlg = product != null && ownedProducts.Contains(product);
		listener.inventoryCheckFlg = true;
	}

	public virtual void PurchaseRealProduct(string productId){
		Engine.Print("[billing] refused " + productId);
	}
}

public class GoogleIABEventListener : MonoBehaviour {
	public bool purchaseFlg = true;
	public bool inventoryCheckFlg;
	public bool inventoryFlg;
}
