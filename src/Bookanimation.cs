using UnityEngine;
using System.Collections;

public class bookanimation : MonoBehaviour {
	public  GUIText textOutput;	//empty GUIText
	public  GUIText textOutputShadow1;	//empty GUIText
	public  GUIText textOutputShadow2;	//empty GUIText
	public  GUIText popupText;	//empty GUIText
	
	public Transform[] page;
	public Texture2D theTexture;	//Background for the settings screen
	public int numberOfPages;
	public bool[] hasAudioPlayedPage;	//If a sound has been played for each book page
	public bool bookFinished;	//If the book has been read from start to end
	
	//Need some static variables since they cant be modified in animation
	public static int bookNr=0;
	public static bool flyToMiddle=false; //camera movement
	public static bool flyToLeft=false;
	public static bool flyToRight=false;
	public static bool reading=false;
	public static bool resetAllBookPositions=false;
	
	public bool checkRot=true;	//Check if books rot is unchanged
	
	public string camZoomAnimName="zoomturn2";
	
	public static bool readToMe=false;
	public static bool readSelf=false;
	public static bool autoPlay=false;
	public GUIText debug;
	public static bool settings=true;	//Setting screen before any book appears on the screen
	public GUISkin mySkin;
	public GUIStyle customGuiStyle;
	public static int fadeTime=0;
	
	public GameObject cam;
	public Quaternion originalRotation;
	public Vector3 originalPosition;	//Position when started
	public Component originalRigidBody;	//Rigidbody when started
	
	public int pagenr=1;
	// Use this for initialization
	
	
	void Start () {
		// Every child of the book is treated as a page, in child order.
		int numberOfPages=transform.GetChildCount();	//How many pages are there in the book?
		page=new Transform[numberOfPages];
		for (int i=0;i<numberOfPages;i++){
			page[i]=transform.GetChild(i);
		}
		hasAudioPlayedPage=new bool[numberOfPages];	//Cehck if the sound has been played on actual page
		for(int i=0;i<hasAudioPlayedPage.Length;i++)
			hasAudioPlayedPage[i]=false;	//False until the first time that page is flipped
			
		originalRotation=transform.rotation;
		originalPosition=transform.position;
		originalRigidBody=GetComponent(typeof(Rigidbody));
		
		textOutputShadow1.material.color=Color.black;	//Dark shadow text behind the white text
		textOutputShadow2.material.color=Color.black;	//Dark shadow text behind the white text
		textOutput.material.color=Color.white;
	}
	
	IEnumerator turnBackAllPagesFast() 	{
		yield return new WaitForSeconds (2);
		for(int i=0;i<page.Length;i++){
			page[i].animation.Stop();
			Quaternion pageRotation=page[i].transform.localRotation;
			// Zeroing the z angle flattens the page without playing the reverse clip.
			pageRotation=Quaternion.Euler(pageRotation.eulerAngles.x,pageRotation.eulerAngles.y,0);
			page[i].transform.localRotation=pageRotation;
		}
		restart();
	}
	
	
	// Update is called once per frame
	void  Update () {
		// Stops autoplay and sends the camera home; the coroutine waits 2 seconds, then flattens
		// every page and restarts.
		if (Input.GetKeyDown(KeyCode.Escape)){	//Fast way to go back to main screen
			cam.animation.Stop();
			iTween.MoveTo(cam.gameObject,new Vector3(0,7.598739f,-24.25942f),2);
			iTween.RotateTo(cam.gameObject,new Vector3(11.66f,0,0),2);
			autoPlay=false;
			StartCoroutine(turnBackAllPagesFast());
		}
		
		if (checkRot)	//A disturbance should make the rot change, if rot is changed, check what book should be activated
			checkRotation();
		//bookNr controls what book idle animation to play, because only one idle to play at the time
		if (flyToMiddle){
			flyToMiddle=false;
			cam.transform.animation.Play("flytomiddle");
			bookNr=1;
			camZoomAnimName="zoomturn2";
		}
		
		if (flyToLeft){
			flyToLeft=false;
			cam.transform.animation.Play("flytoleft");
			bookNr=2;
			camZoomAnimName="zoomturnleft";
		}
		
		if (flyToRight){
			flyToRight=false;
			cam.transform.animation.Play("flytoright");
			bookNr=3;
			camZoomAnimName="zoomturnright";
		}
		
		// Each book runs this every frame but only acts when bookNr matches its name and the
		// camera has stopped flying.
		if (name=="Book1" && bookNr==1 && !cam.transform.animation.IsPlaying("flytomiddle")){	//Don't start until cam is in position
			removeAllDummies();	//For easy removal of boosters
			StartCoroutine("checkForPageTurn");
			showText();
			if (bookFinished)
				StartCoroutine(turnBackAllPages());
		}
		
		if (name=="Book2" && bookNr==2 && !cam.transform.animation.IsPlaying("flytoleft")){	//Don't start until cam is in position
			removeAllDummies();	//For easy removal of boosters
			StartCoroutine("checkForPageTurn");
			showText();
			if (bookFinished)
				StartCoroutine(turnBackAllPages());
		}
		
		if (name=="Book3" && bookNr==3 && !cam.transform.animation.IsPlaying("flytoright")){	//Don't start until cam is in position
			removeAllDummies();	//For easy removal of boosters
			StartCoroutine("checkForPageTurn");
			showText();
			if (bookFinished)
				StartCoroutine(turnBackAllPages());
		}
		
	}
	
	void OnGUI(){
		if (this.name=="Book1"){
			string readText = "Läs själv";
			string listenText = "Berättarröst";
			string autoPlayText = "Automatisk läsning";
			int yspacing = 85;
			int width = 450;
			GUI.skin=mySkin;
			GUI.skin.label.normal.textColor=new Color32(255,255,100,255);
			// Only Book1 draws the menu, so it is shown once; the background fades in over 2
			// seconds from fadeTime.
			if (settings==true){
				float fade=Mathf.Lerp(0,1,(Time.time-bookanimation.fadeTime)/2);
				Color c=GUI.color;
				c.a=fade;
				GUI.color=c;
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), theTexture);
				// The mode flags are cleared each frame while the menu is open, so exactly one is
				// set by the button that closes it.
				bookanimation.readToMe=false;
				bookanimation.autoPlay=false;
				bookanimation.readSelf=false;
				bool listenBtn = GUI.Button( new Rect(Screen.width/2-width/2, Screen.height-yspacing*3-50, width, yspacing), listenText, "button"); // read to me
		        bool readBtn = GUI.Button( new Rect(Screen.width/2-width/2, Screen.height-yspacing*2-30, width, yspacing), readText, "button"); // read self
		        bool autoBtn = GUI.Button( new Rect(Screen.width/2-width/2, Screen.height-yspacing-10, width, yspacing), autoPlayText, "button"); // auto play
		        if (listenBtn){
		        	bookanimation.settings=false;
		        	bookanimation.readToMe=true;
		        }
		        if (readBtn){
		        	bookanimation.settings=false;
		        	bookanimation.readSelf=true;
		        }
		        if (autoBtn){
		        	bookanimation.settings=false;
		        	bookanimation.autoPlay=true;
		        	// Autoplay starts by knocking Book1 over with an impulse, which goes on to
		        	// start the first reading.
		        	if (this.name=="Book1")
						GetComponent<Rigidbody>().AddForceAtPosition(Vector3.forward*1000, new Vector3(0,10,0), ForceMode.Impulse);
		        }
			}
		
		}
	}
	
	public virtual void  checkRotation (){
		// A tipped book has its x angle near zero; this starts a reading.
		if (transform.eulerAngles.x < 0.1f){	//Book rot has changed, start book
			// The static reading flag allows only one open book, and any other book tipped
			// meanwhile is put back.
			if (reading==false){
				reading=true;
				checkRot=false;
				if(this.name=="Book1")
					flyToMiddle=true;	//Make camera move toward bookObject
				if(this.name=="Book2")
					flyToLeft=true;	//Make camera move toward bookObject
				if(this.name=="Book3")
					flyToRight=true;	//Make camera move toward bookObject
				// Removing physics stops the open book from being knocked again while it is read.
				Destroy(rigidbody);	//Cant toy with book anymore
			}else{	//Book is already in use by another book
				resetPosition();
			}
		}
	}
	
	public virtual void  resetPosition (){
		transform.rotation=originalRotation;
		transform.position=originalPosition;
	}
	
	public virtual void  readingPosition (){
		transform.rotation=originalRotation;
		Quaternion readingRotation=transform.rotation;
		readingRotation.x=0;
		transform.rotation=readingRotation;
		transform.position=originalPosition;
		Vector3 readingPos=transform.position;
		readingPos.y=0.691848f;
		transform.position=readingPos;

	}
	
	public virtual void  removeAllDummies (){	//Removes booster instances
		GameObject[] returns=GameObject.FindGameObjectsWithTag("Player");
    	foreach(GameObject go in returns)	//Remove all possible instances of booster
    		Destroy(go.gameObject);
	}
	
	public virtual  IEnumerator turnBackAllPages() 	{
		if (this.name=="Book1"){
			cam.transform.animation["flytomiddle"].speed=-1;
			cam.transform.animation["flytomiddle"].time=cam.transform.animation["flytomiddle"].length;
			cam.transform.animation.Play("flytomiddle");
		}
		if (this.name=="Book2"){
			cam.transform.animation["flytoleft"].speed=-1;
			cam.transform.animation["flytoleft"].time=cam.transform.animation["flytoleft"].length;
			cam.transform.animation.Play("flytoleft");
		}
		if (this.name=="Book3"){
			cam.transform.animation["flytoright"].speed=-1;
			cam.transform.animation["flytoright"].time=cam.transform.animation["flytoright"].length;
			cam.transform.animation.Play("flytoright");
		}
		
		bookFinished=false;
		for(int i=0;i<page.Length;i++){
			// Each later page runs backwards slightly faster, e.g. page 3 at speed -1.3, so the
			// pages close with a small offset.
			page[i].animation["rotate180degrees"].speed=-1-(i*0.1f);
			page[i].animation["rotate180degrees"].time=page[i].animation["rotate180degrees"].length;
			page[i].animation.Play("rotate180degrees");
		}
		// Waits for the reversed camera and page clips before restart snaps everything back.
		yield return new WaitForSeconds (3.1f);
		restart();
		
	}
	
	public virtual void  restart (){
		for(int i=0;i<hasAudioPlayedPage.Length;i++)
				hasAudioPlayedPage[i]=false;	//False until the first time that page is flipped
				
		bookFinished=false;
		bookNr=0;
		pagenr=1;
		reading=false;
		checkRot=true;
		GameObject[] respawn=GameObject.FindGameObjectsWithTag("Respawn");	//Find all respawn points
		foreach(GameObject go in respawn){
			bookanimation script=(bookanimation)go.GetComponent(typeof(bookanimation));
			
			// Only the other books are reset here; in autoplay the next book in the cycle 1, 2, 3,
			// 1 is knocked over and the camera is slid sideways toward it.
			if (!go.name.Equals(this.name)){	//If other books should have been removed from use
				script.resetPosition();
				if(this.name.Equals("Book1") && autoPlay && go.name.Equals("Book2")){
					script.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.forward*1000, new Vector3(0,10,0), ForceMode.Impulse);
					// The offsets -12, +24 and -12 add up to zero, so the camera is back where it
					// began after a full cycle.
					iTween.MoveAdd(cam.gameObject,new Vector3(-12,0,0),2); // to the next book
				}
				if(this.name.Equals("Book2") && autoPlay && go.name.Equals("Book3")){
					script.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.forward*1000, new Vector3(0,10,0), ForceMode.Impulse);
					iTween.MoveAdd(cam.gameObject,new Vector3(24,0,0),2); // to the next book
				}
				if(this.name.Equals("Book3") && autoPlay && go.name.Equals("Book1")){
					script.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.forward*1000, new Vector3(0,10,0), ForceMode.Impulse);
					iTween.MoveAdd(cam.gameObject,new Vector3(-12,0,0),2); // to the next book
				}
				
			}
		}
		transform.rotation=originalRotation;
		transform.position=originalPosition;
		// The rigidbody was destroyed when reading began; a new heavy one lets the book be tipped
		// over again.
		gameObject.AddComponent("Rigidbody");
		rigidbody.mass=4000;
		// The clips are rewound to play forward from the start so the next reading runs normally.
		for(int i=0;i<page.Length;i++){
			page[i].animation["rotate180degrees"].speed=1;
			page[i].animation["rotate180degrees"].time=0;
			cam.transform.animation["flytomiddle"].speed=1;
			cam.transform.animation["flytomiddle"].time=0;
			cam.transform.animation["flytoleft"].speed=1;
			cam.transform.animation["flytoleft"].time=0;
			cam.transform.animation["flytoright"].speed=1;
			cam.transform.animation["flytoright"].time=0;
		}
		
		AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource audio in audios){
			audio.Stop();
		}
		cam.audio.Play();
	}
	
	public virtual bool  swipe (){
		if(Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Moved && Input.GetTouch(0).deltaPosition.x<-5)
        	return true;
		return false;
	}
	
	public virtual void  checkForPageTurn (){
		// This runs every frame; swipe counts only a leftward drag of more than 5 pixels in one
		// frame.
		if((swipe() || autoPlay)) // to move between pages
			{
				// The cover page turns without waiting for audio; pagenr starts at 1 and counts
				// pages turned plus one.
				if(pagenr==1){	//Check if swipe on start page
					pagenr+=1;
					page[0].animation.Play("rotate180degrees");
					cam.transform.animation.Play(camZoomAnimName);	//"zoomTurn"+bookNr
					clearText();
				}		
				// Page 0 is turned by the block above, so this loop starts at 1; page i may turn
				// only once pagenr is i+1 and page i-1 has stopped turning, which keeps pages
				// turning one at a time.
				for(int i=1;i<page.Length;i++){	//Check which page is next to start and so on
					// In autoplay a page turns only after the previous page's narration has
					// started and then finished; with readSelf no audio is started, so autoplay
					// relies on the flags set in showText.
					if ((swipe()||(autoPlay && !((AudioSource)page[i].GetComponent(typeof(AudioSource))).isPlaying && hasAudioPlayedPage[i]))){

						if (pagenr==i+1 && !page[i-1].animation.IsPlaying("rotate180degrees")){	//Don't turn the page until camera is in correct position
							pagenr+=1;
							page[i].animation.Play("rotate180degrees");
							cam.transform.animation.Play(camZoomAnimName);
							clearText();
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Returns null for any other book number, so showText must only run with bookNr 1 to 3.
	/// </summary>
	public virtual string[] getText (int book){
		string[] page_text=null;
		if(book==1){
			page_text = new string[]{
				"Lina bor i det röda huset\nIdag ska Lina hjälpa pappa i trädgården", 
				"Lina leker i lövhögen\nOj, vad det prasslar!",
				"Lina krattar ihop löven\nPust vad varm man blir",
				"Skottkärran ska fyllas med löv\nLina hjälper till att köra den",
				"Gungan är rolig\nLina gillar att gunga högt",
				"Lina hittar hinken och spaden i gräset\nDe är roliga att leka med",
				"Titta, Lina hittar ett äpple!",
				"Lina äter äpplet, mums vad gott"
			};
		}
		if(book==2){
			page_text = new string[]{
				"Lina lägger pussel\nPusslet har bilder på djur",
				"Bilen är rolig\nBrum vad fort det går.",
				"Lina hittar bollen\nBollen är rolig att kasta. Boink! Boink!",
				"Lina lägger bollen i vagnen.\nBollen får åka med på en tur.",
				"Lina bygger ett torn.\nOj! Vad högt det blir.",
				"Hoppla! Kul att rida.\nFåret kan gunga fram och tillbaka.",
				"Dags att sitta ner en stund.\nLina bjuder dockorna på te.",
				"Dockan blev trött. Dockan får välling i vaggan\nGod natt och sov gott!"
			};
		}
		if(book==3){
			page_text = new string[]{
				"Lina lägger pussel\nPusslet har bilder på djur",
				"Bilen är rolig\nDen kan göra många olika ljud!",
				"Lina hittar bollen\nDen är kul att rulla till varandra",
				"Sen kan man lägga bollen i vagnen\noch köra runt",
				"Lina bygger tornet.\nDet kräver koncentration",
				"Lina har ett eget får\nMan kan gunga fram och tillbaka",
				"Linas dockor blir törstiga\nLina bjuder på te",
				"Oj vad trött dockan blev, hon får välling i vaggan\nGod natt!"
			};
		}
		return page_text;
	}
	
	public virtual void  showText (){
		string[] page_text=getText(bookNr);
		string thisText=string.Empty;
		// Caption i-1 belongs to page i, so the captions line up with the inner pages; getText
		// gives eight captions, so a book with more than nine child pages would index past them.
		for(int i=1;i<page.Length;i++){
			
			// hasAudioPlayedPage makes each page's caption and audio run once, even though Update
			// calls this every frame.
			if (pagenr==i+1 && !page[i-1].animation.IsPlaying("rotate180degrees") && ! hasAudioPlayedPage[i]){	//If start or page nr
				if (!bookanimation.readSelf){	//If readSelf, auto audio start should be turned off to not get glich
					AudioSource audio=(AudioSource)page[i].GetComponent(typeof(AudioSource));	//new audio to all pages
					audio.Play();
				}
				hasAudioPlayedPage[i]=true;	//Only play once
				
				thisText=page_text[i-1];
				
				//If book has started or page>1
				textOutput.text=thisText;	//text on current page
				textOutputShadow1.text=thisText;	//text on current page
				textOutputShadow2.text=thisText;	//text on current page
				
			}
		}
		// pagenr becomes page.Length+1 after the last turn; the increment past it makes this fire
		// once and marks the book finished, which Update uses to start turnBackAllPages.
		if(pagenr==page.Length+1 && !page[page.Length-1].animation.IsPlaying("rotate180degrees") && !bookFinished){	//Last page of book
			bookFinished=true;
			pagenr+=1;
		}
	}
	public virtual void  clearText (){
		string blank = string.Empty;
		textOutput.text=blank;	//text on current page
		textOutputShadow1.text=blank;	//text on current page
		textOutputShadow2.text=blank;	//text on current page
		textOutputShadow1.material.color=Color.black;
		textOutputShadow2.material.color=Color.black;
		textOutput.material.color=Color.white;
		popupText.text=string.Empty;
		// Every GUIText in the scene is blanked, not only the caption and its shadows.
		GUIText[] texts = FindObjectsOfType(typeof(GUIText)) as GUIText[];
		foreach(GUIText text in texts){
			text.text=string.Empty;
		}
		
		// All audio is paused, then the camera's own sound is restarted.
		AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource audio in audios){
			audio.Pause();
		}
		cam.audio.Play();	//Play intro sound
	}
}
