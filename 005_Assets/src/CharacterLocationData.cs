/*
 * Empty Unity component whose Start and Update callbacks do nothing.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterLocationData : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
