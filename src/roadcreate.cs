/*
 * Makes two road pieces leapfrog so the road never ends: once loadobj.IsresetSuccess is set they
 * are found by clone name, and each trigger hit puts one piece 4000 units ahead of the other.
 */
using UnityEngine;

public class roadcreate : MonoBehaviour
{
	public static roadcreate myroadcreate;
	public Transform[] roadArrvy = new Transform[2];

	void Start()
	{
		myroadcreate = this;
	}

	void Update()
	{
		if (roadArrvy [0] == null && loadobj.IsresetSuccess) {
			roadArrvy [0] = GameObject.Find ("GP_MOTO_Scene_1(Clone)").transform;
			roadArrvy [1] = GameObject.Find ("GP_MOTO_Scene_2(Clone)").transform;
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.name == "r1_col") {
			roadArrvy [1].transform.position = (roadArrvy [0].transform.position) + roadArrvy [0].transform.forward * 4000;
		} else if (collision.gameObject.name == "r2_col") {
			roadArrvy [0].transform.position = roadArrvy [1].transform.position + roadArrvy [1].transform.forward * 4000;
		}
	}

	public void ResetRoadPosition()
	{
		roadArrvy[0].position = Vector3.zero ;
		// Piece 0 goes to the origin first, so piece 1 lands one 4000-unit length ahead of it.
		roadArrvy[1].position = roadArrvy [0].position + roadArrvy [0].transform.forward * 4000;
	}
}
