using System;
using UnityEngine;

//General functions that don't fall under a specific category
public class General {
	private const float RUV_RANGE = 100;
	
	public static float Distance(GameObject from, GameObject to){
		return Vector3.Distance(
			from.transform.position,
			to.transform.position
		);
	}
	
	//get direction from one gameObject to another
	public static Vector3 Direction(GameObject from, GameObject to){
		//direction from origin to direction
		Vector3 result = to.transform.position - from.transform.position;
		
		//normalize distance
		return Vector3.Normalize(result);
	}
	
	//get direction from one vector to another
	public static Vector3 Direction(Vector3 from, Vector3 to){
		//direction from origin to direction
		Vector3 result = to - from;
		
		//normalize distance
		return Vector3.Normalize(result);
	}
	
	//get a unit vector around a given axis (because Random.onUnitSphere is buggy)
	public static Vector3 RandomUnitVectorAroundAxis(Vector3 axis){
		// x and y are drawn from -100..100.
		float x = UnityEngine.Random.Range(-RUV_RANGE, RUV_RANGE), 
			  y = UnityEngine.Random.Range(-RUV_RANGE, RUV_RANGE);
		//use plane formula to compute z from x and y, with a standin for 0 to avoid NaN
		float z = (x*axis.x + y*axis.y) / (axis.z == 0 ? 0.001f : -axis.z);
		//return randomized unit vector around axis
		return Vector3.Normalize(new Vector3(x,y,z));
	}
}
