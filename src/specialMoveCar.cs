/*
 * Drives an AI car that swerves sideways when the player comes near. Start works out its lane from
 * x and picks the trigger distance and step size. FixedUpdate starts a swerve toward the player's
 * side, and the swerve stops once x passes ±8.7.
 */
using UnityEngine;

public class specialMoveCar : MonoBehaviour
{
	private GameObject player;
	private bool isleft = false;
	private bool isright = false;
	private float moveSpeed = 0.8f;
	private int distance;
	private int aiRoad;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		selfInRoad ();
		// Lane 3 gets a shorter range (40) and a slower step (0.08); lanes 1 and 2 get 60 and
		// 0.13.
		if (aiRoad == 3) {
			distance = 40;
			moveSpeed = 0.08f;
		} else {
			distance = 60;
			moveSpeed = 0.13f;
		}
	}

	void FixedUpdate ()
	{
		if (Vector3.Distance (this.transform.position, player.transform.position) < distance) {
			// A new swerve starts only when none is in progress, so the direction is fixed until
			// the x limit is reached.
			if (!isleft && !isright) {
				if (player.transform.position.x >= this.transform.position.x) {
					isright = true;
				} else {
					isleft = true;
				}
			}
		}

		carPosition ();
		moveCar ();
	}

	/// <summary>
	/// 移动车辆
	/// </summary>
	private void moveCar ()
	{
		if (isright) {
			this.transform.Translate (this.transform.right * moveSpeed);
		} else if (isleft) {
			this.transform.Translate (-this.transform.right * moveSpeed);
		}
	}

	private void carPosition ()
	{
		if (isleft) {
			if (this.transform.position.x <= -8.7) {
				isleft = false;
			}

		} 

		if (isright) {
			if (this.transform.position.x >= 8.7) {
				isright = false;
			}
		}
	}

	/// <summary>
	/// 判断自己在哪一条车道
	/// </summary>
	private void selfInRoad ()
	{
		// An x of exactly 0, -5 or -10, and any positive x, falls through to lane 3.
		if (this.transform.position.x < 0 && this.transform.position.x > -5) {
			aiRoad = 1;
		} else if (this.transform.position.x < -5 && this.transform.position.x > -10) {
			aiRoad = 2;
		} else {
			aiRoad = 3;
		}
	}
}
