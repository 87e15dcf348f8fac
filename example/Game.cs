// Plays the engine host's part: builds the scene that the scripts expect, runs frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Game {
	/// <summary>
	/// Book names, also the names of their GameObjects; index b places book b at x 0, -12 and 12 in
	/// that order.
	/// </summary>
	public static readonly string[] books={"Book1", "Book2", "Book3"};
	/// <summary>
	/// Every clip gets a length of 2 seconds, and Show names the first of these, in this order,
	/// that is playing.
	/// </summary>
	static readonly string[] camClips={"flytomiddle", "flytoleft", "flytoright", "zoomturn2", "zoomturnleft", "zoomturnright"};
	public GameObject cam;
	public touched_old touched;
	GUIText textOutput;

	public Game () {
		// Clears the objects, routines, tweens and game time of any earlier Game, so each instance
		// starts at time 0 with only the objects made below.
		Host.NewScene();
		// Camera.mainCamera finds the camera by this tag.
		cam=new GameObject("Main Camera"){tag="MainCamera"};
		cam.AddComponent<Camera>();
		cam.transform.position=new Vector3(0, 7.598739f, -24.25942f);
		cam.transform.rotation=Quaternion.Euler(11.66f, 0, 0);
		// The camera's sound counts as playing for 3 seconds after each Play.
		cam.AddComponent<AudioSource>().clipLength=3;
		Animation camAnimation=cam.AddComponent<Animation>();
		foreach (string clip in camClips)
			camAnimation.AddClip(clip, 2);
		// All three books get these same GUIText objects, so Show reads the caption from
		// textOutput whichever book set it.
		textOutput=Text("textOutput");
		GUIText shadow1=Text("textOutputShadow1"), shadow2=Text("textOutputShadow2"), popupText=Text("popupText"), debug=Text("debug");
		GUISkin skin=new GUISkin();
		Texture2D background=new Texture2D();
		for (int b=0; b<books.Length; b++) {
			GameObject go=new GameObject(books[b]){tag="Respawn"};
			go.transform.position=new Vector3(new[]{0, -12, 12}[b], 2, 0);
			go.transform.rotation=Quaternion.Euler(80, 0, 0);
			// While the Rigidbody remains, Show reports the book as fallen or standing; once it is
			// gone, as open.
			go.AddComponent<Rigidbody>();
			bookanimation book=go.AddComponent<bookanimation>();
			book.cam=cam;
			book.textOutput=textOutput;
			book.textOutputShadow1=shadow1;
			book.textOutputShadow2=shadow2;
			book.popupText=popupText;
			book.debug=debug;
			book.mySkin=skin;
			book.theTexture=background;
			for (int p=0; p<9; p++) {	//the cover and the eight pages that getText captions
				GameObject page=new GameObject(books[b]+" page "+p);
				// Setting the parent appends the page to the book's children, so page p is child
				// p.
				page.transform.parent=go.transform;
				// The page turn lasts one second, and the page's sound counts as playing for 2
				// seconds after each Play.
				page.AddComponent<Animation>().AddClip("rotate180degrees", 1);
				page.AddComponent<AudioSource>().clipLength=2;
			}
		}
		GameObject ball=new GameObject("Ball");
		ball.transform.position=new Vector3(0, 1, 4);
		ball.AddComponent<Animation>().AddClip("Shake", 2);
		touched=ball.AddComponent<touched_old>();
		touched.gtext=Text("gtext");
		touched.gtext1=Text("gtext1");
		touched.gtext2=Text("gtext2");
		touched.gtext3=Text("gtext3");
		touched.gtext4=Text("gtext4");
		// One frame runs here so that every script's Start has been called before the first
		// command or Show.
		Host.Frame();
	}

	static GUIText Text (string name) {
		return new GameObject(name).AddComponent<GUIText>();
	}

	// Gives one command its input for one frame; returns a line when the command or name is unknown.
	public string Do (string line) {
		// Splits only at the first space, so names may hold spaces: "button Läs själv" gives the
		// command "button" and the argument "Läs själv".
		string[] words=line.Trim().Split(' ', 2);
		string arg=words.Length>1 ? words[1].Trim() : "";
		GameObject target=GameObject.Find(arg);
		switch (words[0]) {
			case "button":
				// The list holds the buttons drawn in the last frame's OnGUI; when none matches,
				// FirstOrDefault gives a default tuple whose text is null.
				var button=GUI.buttons.FirstOrDefault(drawn => drawn.text==arg);
				if (button.text==null)
					return "no button "+arg;
				// The GUI.Button call whose rectangle holds this point consumes the click during
				// the frame run at the end of Do.
				GUI.click=button.position.center;
				break;
			case "knock":
				// A missing object and an object without bookanimation both give this answer.
				if (target?.GetComponent<bookanimation>()==null)
					return "no book "+arg;
				// A book whose Rigidbody is gone gets no push, yet the command still runs its
				// frame.
				target.GetComponent<Rigidbody>()?.AddForceAtPosition(Vector3.forward*1000, new Vector3(0, 10, 0), ForceMode.Impulse);
				break;
			case "swipe":
				// A single touch dragging 20 units left; Host.Frame clears it after the frame.
				Input.touches.Add(new Touch{phase=TouchPhase.Moved, deltaPosition=new Vector2(-20, 0)});
				break;
			case "escape":
				// Held for one frame, so GetKeyDown reports Escape as down in that frame only.
				Input.keys.Add(KeyCode.Escape);
				break;
			case "click":
				if (target==null)
					return "no object "+arg;
				// OnMouseDown runs at once, outside a frame, and the frame after it runs below.
				target.SendMessage("OnMouseDown");
				break;
			case "wait":
				// Invariant culture makes "0.5" parse the same under every system culture.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					return "wait needs seconds, not "+arg;
				// Rounds to whole frames: with deltaTime 0.02, "wait 2.1" runs 105 frames, and a
				// zero or negative time runs none.
				for (int frames=(int)MathF.Round(seconds/Time.deltaTime); frames>0; frames--)
					Host.Frame();
				// Returns here so that no frame runs beyond the waited ones.
				return null;
			default:
				return "unknown command "+line;
		}
		// Every other accepted command takes effect in exactly one frame.
		Host.Frame();
		return null;
	}

	// What the screen shows now.
	public string Show () {
		string screen=FormattableString.Invariant($"time {Time.time:F2}\n");
		// While the settings menu is up, the screen lists the buttons drawn in the last frame and
		// the GUI colour's alpha instead of the reading state.
		if (bookanimation.settings)
			screen+=FormattableString.Invariant($"menu: {string.Join(" | ", GUI.buttons.Select(drawn => drawn.text))} (background alpha {GUI.color.a:F2})\n");
		else {
			// When several flags are set, the first in this order is shown.
			string mode=bookanimation.readToMe ? "readToMe" : bookanimation.readSelf ? "readSelf" : bookanimation.autoPlay ? "autoPlay" : "none";
			// bookNr 0 means no open book; bookNr 2, for instance, shows "Book2, page " followed
			// by that book's pagenr.
			string open=bookanimation.bookNr==0 ? "none" : "Book"+bookanimation.bookNr+", page "+Book("Book"+bookanimation.bookNr).pagenr;
			// Collects, over all books, the names of the pages whose sound is still playing.
			var narration=books.SelectMany(name => Book(name).page.Where(page => page.audio.isPlaying).Select(page => page.name));
			screen+="mode: "+mode+"; open: "+open+"\ncaption: "+textOutput.text.Replace("\n", " / ")+"\nnarration: "+string.Join(", ", narration)+"\n";
		}
		// A book without a Rigidbody shows as open, else as fallen when its x angle is below 0.1
		// degree, else as standing.
		screen+="camera: "+cam.transform.position+" playing "+(camClips.FirstOrDefault(cam.animation.IsPlaying) ?? "nothing")+"\nbooks: "
			+string.Join(", ", books.Select(name => name+" "+(Book(name).rigidbody==null ? "open" : Book(name).transform.eulerAngles.x<0.1f ? "fallen" : "standing")));
		if (touched.gtext.text!="")
			screen+="\n"+touched.name+" text: "+touched.gtext.text;
		return screen;
	}

	/// <summary>
	/// Throws a NullReferenceException when no object has that name.
	/// </summary>
	public static bookanimation Book (string name) {
		return GameObject.Find(name).GetComponent<bookanimation>();
	}
}
