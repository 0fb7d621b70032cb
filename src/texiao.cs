/*
 * Animates a horizontal sprite strip one frame at a time; for example, frameNumber 5 and speed 1
 * step through all five frames each second.
 */
using UnityEngine;

public class texiao : MonoBehaviour
{
	public int index = 0;
	public int frameNumber = 5;
	public float speed = 1.0f;
	private float frameRate;
	private float myTime = 0.0f;
	private int Myindex = 0;

	void Start ()
	{
		frameRate = 1f / frameNumber;
	}

	void Update ()
	{
		myTime += speed * Time.deltaTime;
		Myindex = (int)(myTime * frameNumber);
		index = Myindex % frameNumber;
		GetComponent<Renderer>().material.mainTextureScale = new Vector2(frameRate, 1);     
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(index * frameRate, 0);
	}
}
