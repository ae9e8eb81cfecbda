/*
 * Prints this object's name on Awake and OnDisable, and the other object's name on trigger and
 * collision entry.
 */
using UnityEngine;

public class demoo : MonoBehaviour {



	
	void Awake () {



			print ("Game Object Name=="+gameObject.name);



	
	}


void OnDisable(){
		

		print ("disable game Object=="+gameObject.name);



}


	
void Start () {

	}
	void OnTriggerEnter(Collider col){
	
			print ("Trigger game Object=="+col.gameObject.name);



	}

	void OnCollisionEnter(Collision col){
	
			print ("collider game Object=="+col.gameObject.name);



	}
}
