/*
 * Moves the camera to follow the average position of the children of "Slinky(Clone)1", offset by
 * the camera's starting position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class temp_CamFollow : MonoBehaviour 
{
	bool allow;

	Transform slinky1;
	Transform slinky2;
	Transform slinky3;
	Transform slinky4;
	Vector3 startPos;
	void Start(){
		startPos = transform.position;
		StartCoroutine( StartDelay() );
	}

	IEnumerator StartDelay()
	{
		// The lookup runs after 0.3 seconds and only then sets allow, so Update keeps the camera
		// still until that point.
		yield return new WaitForSeconds(0.3f);
		slinky1 = GameObject.Find("Slinky(Clone)1").transform;
		allow = true;
	}
	
	void Update () 
	{
		if( allow ) transform.position = startPos + GetPosition( slinky1 );
	}

	Vector3 GetPosition( Transform obj )
	{
		int cnt = 0;
		Vector3 center = Vector3.zero;
		// Looping over a Transform visits its direct children; for example, children at (0,0,0)
		// and (2,0,0) give a centre of (1,0,0).
		foreach( Transform node in obj )
		{
			cnt++;
			center += node.position;
		}
		center /= cnt;
		return center;
	}
}
