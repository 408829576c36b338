/*
 * Routes taps on the table screen by slicing the object name. Characters 2–4 choose the action and
 * character 1 gives the table number. "ani" names play a click and ask tableScript to show that
 * table, while "tur" leaves for the map.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tTarget_table : MonoBehaviour
{
	private bool enableBool;

	public virtual void Start()
	{
		enableBool = true;
	}

	public virtual IEnumerator tapObject( string objName )
	{
		// Names shorter than 5 characters make Substring throw. For example, "t3ani" gives "ani"
		// and "3", and "return" gives "tur".
		string disBut = objName.Substring(2,3);
		string tableNum = objName.Substring(1,1);
		if (enableBool)
		{
			if (disBut == "ani")
			{
				GameObject.Find(("t" + tableNum + "ani")).GetComponent<Animation>().Play("click");
				((tableScript)GameObject.Find("tableScript").GetComponent(typeof(tableScript))).showTable(int.Parse(tableNum));
				yield break;
			}
			if (disBut == "tur")
			{
				// Only the return path disables taps, so table taps can repeat.
				enableBool = false;
				GameObject.Find("return").GetComponent<Animation>().Play("click");
				yield return new WaitForSeconds(0.6f);
				Application.LoadLevel("map");
				yield break;
			}
			else
			{
				yield break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
