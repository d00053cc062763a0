/*
 * Instantiates _plaing under the name Playing, unless an object named Playing already exists.
 */
using UnityEngine;

public class Init : MonoBehaviour {
    public GameObject _plaing;
	// Use this for initialization
	void Start () {
	    if(!GameObject.Find("Playing"))
        {
            Instantiate(this._plaing).name = "Playing";
        }
	}

	void Update () {
	}
	
}
