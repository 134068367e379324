using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// This behaviour has no logic of its own.
/// </summary>
public class BackGroundMusic : MonoBehaviour {


    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
