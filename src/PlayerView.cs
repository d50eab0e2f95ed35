/*
 * Each frame, the local owner's copy, or any copy when offline, shows the FPScamera child and
 * hides PlayerObjects; remote copies do the reverse. Awake finds that camera by its child name.
 */
using UnityEngine;

public class PlayerView : MonoBehaviour
{
	public FPSCamera FPScamera;
	public GameObject[] PlayerObjects;

	void Start ()
	{
	
	}

	void Awake ()
	{
		// First person camera.
		GameObject cameraObject = transform.FindChild ("FPScamera").gameObject;
		
		if (cameraObject) {
			FPScamera = cameraObject.GetComponent<FPSCamera> ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.networkView.isMine || (!Network.isServer && !Network.isClient)){
			foreach (GameObject obj in PlayerObjects) {
				obj.SetActive (false);
			}
			
			FPScamera.gameObject.SetActive(true);
		}else{
			FPScamera.gameObject.SetActive(false);
			
			foreach (GameObject obj in PlayerObjects) {
				 obj.SetActive (true);
			}
		}
	}

}
