using System.Collections;
using UnityEngine;

public class bone_trigger1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Disabling this object first stops the timer.
	/// </summary>
	IEnumerator des () {
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}

	void OnTriggerEnter (Collider col){
		
		if (col.gameObject.tag == "Player"){
			bones.b1 = true;
			// Entering again before removal starts another timer; the first to finish destroys
			// this.
			StartCoroutine(des());
		}
	}
}
