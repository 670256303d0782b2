/*
 * Keeps an arrow hovering followHeight above a followed car and rolls it toward a target.
 * FollowOver and PointTowards must both have been called before LateUpdate runs.
 */
using UnityEngine;

public class DesertArrow : MonoBehaviour 
{
	private Transform tf;
	
	private Transform pointTarget;
	private Vector3 pointTargetPosition;

	private Transform followTarget;
	public float followHeight;
	
	void Awake()
	{
		tf = transform;
	}
	
	public void FollowOver(Transform newFollowTarget)
	{
		followTarget = newFollowTarget;
	}

	public void PointTowards(Transform newTarget)
	{
		pointTarget = newTarget;
	}
	
	void LateUpdate()
	{
		//follow
		Vector3 position = followTarget.position;
		position.y += followHeight;
		tf.position = position;
		
	    //point towards
	    Vector3 carHeading = followTarget.forward;
		carHeading.y = 0;
		
		Vector3 dirToTarget = pointTarget.position - followTarget.position;
		dirToTarget.y = 0;
		
		// This is the signed horizontal angle from the car heading to the target. With
		// Vector3.down as the normal, a target to the right of a car facing +z gives -90, so the
		// roll becomes 90.
		float angle = AngleSigned(carHeading, dirToTarget, Vector3.down);
		
		tf.eulerAngles = new Vector3(0, followTarget.eulerAngles.y,  angle + 180);
			
	}
	
	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
     {
         return Mathf.Atan2(
             Vector3.Dot(n, Vector3.Cross(v1, v2)),
             Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
     }
}
