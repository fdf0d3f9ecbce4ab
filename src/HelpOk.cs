/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class HelpOk : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
