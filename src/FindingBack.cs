/*
 * Sets its local z to 6 on wake; any trigger entry then deactivates the parent object.
 */
using UnityEngine;

public class FindingBack : MonoBehaviour
{

	// Use this for initialization
	void Awake()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 6f);

	}

	void OnTriggerEnter(Collider other)
	{
		transform.parent.gameObject.SetActive(false);
	}
}
