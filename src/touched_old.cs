using UnityEngine;

public class touched_old : MonoBehaviour {
	public Vector3 closePosition;
	public Vector3 origPosition;
	public  GUIText gtext;	//empty GUIText
	public  GUIText gtext1;	//empty GUIText
	public  GUIText gtext2;	//empty GUIText
	public  GUIText gtext3;	//empty GUIText
	public  GUIText gtext4;	//empty GUIText
	
	// Use this for initialization
	void  Start () {
		// The close-up point is 8 units above this object.
		closePosition=new Vector3(transform.position.x,transform.position.y+8, transform.position.z);
		origPosition=Camera.mainCamera.gameObject.transform.position;
		
		// A random start time keeps several objects from shaking in step.
		transform.animation["Shake"].time=transform.animation["Shake"].length*(Random.RandomRange(0f, 1f));
		transform.animation["Shake"].speed=0.4f;
		transform.animation.Play("Shake");
		gtext.material.color=Color.white;
		gtext1.material.color= Color.black;
		gtext2.material.color= Color.black;
		gtext3.material.color= Color.black;
		gtext4.material.color= Color.black;
		
	}
	
	// Update is called once per frame
	void  Update () {
		
	}
	
	void  OnMouseDown (){
		moveCamera();
	}
	
	public virtual void  moveCamera (){
		// Exact comparison of the y values means a click made while the camera is still moving
		// does nothing.
		if(Camera.mainCamera.gameObject.transform.position.y==closePosition.y){
			iTween.MoveTo(Camera.mainCamera.gameObject, origPosition, 1 );
			gtext.text=string.Empty;	//text on current page
			gtext1.text=string.Empty;	//text on current page
			gtext2.text=string.Empty;	//text on current page
			gtext3.text=string.Empty;	//text on current page
			gtext4.text=string.Empty;	//text on current page
		}else if (Camera.mainCamera.gameObject.transform.position.y==origPosition.y){
			iTween.MoveTo(Camera.mainCamera.gameObject, closePosition, 1 );
			gtext.text=this.name;
			gtext1.text=this.name;
			gtext2.text=this.name;
			gtext3.text=this.name;
			gtext4.text=this.name;
			
		}
	
	
	
	}
}
