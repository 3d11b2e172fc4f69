/*
 * Destroys its GameObject the set number of seconds after Start; zero keeps it.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour {

	public float selfdestruct_in=4f;

	void Start () {
		if ( selfdestruct_in != 0 ) Destroy(gameObject,selfdestruct_in);
	
	}
	

}
