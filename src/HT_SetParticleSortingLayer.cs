/*
 * At start, puts the particle system's renderer on the inspector-set sorting layer and order, so
 * it draws in the chosen place among sprites.
 */
using UnityEngine;

public class HT_SetParticleSortingLayer : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;

	void Start () { 
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
