/*
 * Sets LootAtObject to the root object of this hierarchy when it is left unassigned.
 */
using UnityEngine;
using DG.Tweening;

public class AS_RagdollReplace : MonoBehaviour {
	public GameObject LootAtObject;
	void Start(){
		if(LootAtObject==null){
			LootAtObject = transform.root.gameObject;
		}
	}
}
