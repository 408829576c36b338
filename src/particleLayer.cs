/*
 * On Start, sets the sorting order of this object's particle renderer to the public layerNum
 * value.
 */
using UnityEngine;

public class particleLayer : MonoBehaviour {
	public int layerNum;
	
	// Use this for initialization
	public void Start () {
		pLayer(layerNum);
	}

	public virtual void pLayer(int layerNum){
		// パーティクルの最前面
		((ParticleSystem)GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().sortingOrder = layerNum;
	}
}
