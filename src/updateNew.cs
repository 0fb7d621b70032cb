/*
 * Hides its own GameObject when closedThisUI is called.
 */
using UnityEngine;

public class updateNew : MonoBehaviour
{
	void Start () {
		
	}

	void Update () {

	}

	public void closedThisUI() {
		gameObject.SetActive (false);
	}
}
