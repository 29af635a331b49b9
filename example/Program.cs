// The example host: it plays Unity's part for the scripts in src/. It builds the three scenes in
// code, runs their frames and takes typed commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Example {

	/// <summary>
	/// The current scene's objects in the order they were created. Load replaces the whole list,
	/// and Screen and Click both follow this order, so it decides the order of each screen line.
	/// </summary>
	private List<GameObject> objects;
	/// <summary>
	/// Scripts that have already had Start called. Each Load builds new script objects, so a newly
	/// loaded scene gets Start called again.
	/// </summary>
	private readonly HashSet<MonoBehaviour> started=new HashSet<MonoBehaviour>();
	/// <summary>
	/// Set only by drive and copied onto every car at the start of each frame, so they last across
	/// frames and scene loads until the next drive.
	/// </summary>
	private float speed , slip;

	public static void Main() {
		Example example=new Example();
		Console.Write(example.Screen());
		string line;
		// The loop ends at end of input, at a line reading quit, or once a script has called
		// Application.Quit during a command.
		while(!Application.quit && (line=Console.ReadLine())!=null && line.Trim()!="quit"){
			example.Command(line);
			Console.Write(example.Screen());
		}
	}

	public Example() {
		// The flag is static, so without this reset an Example made after an earlier quit would
		// stop at once.
		Application.quit=false;
		Load(0);
	}

	public void Command(string line) {
		string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		string command=words.Length>0 ? words[0] : "";
		if(command=="wait" && words.Length==2){
			// Seconds become whole frames, for example wait 6.1 = round(6.1 / 0.02) = 305 frames.
			// A zero or negative time runs no frames, and the loop stops early if a frame sets
			// quit.
			for(int frames=(int)Math.Round(Number(words[1])/Time.frameTime); frames>0 && !Application.quit; frames--){Frame();}
		}
		else if(command=="click" && words.Length>=2){
			// Words after the argument are ignored, and with no argument given, Click gets null.
			Click(words[1],words.Length>2 ? words[2] : null);
		}
		else if(line.Trim()=="key escape"){
			// Escape goes down in one frame and up in the next. Frame clears both after Update, so
			// each is seen in exactly one frame.
			Input.keyDown=KeyCode.Escape;
			Frame();
			Input.keyUp=KeyCode.Escape;
			Frame();
		}
		else if(command=="drive" && words.Length==3){
			// Only stores the values; no frame runs until the next wait or click.
			speed=Number(words[1]);
			slip=Number(words[2]);
		}
		else if(line.Trim()=="gameover"){
			// Nothing among the scripts raises it: the level's own end trigger is not part of them.
			General.gameover=true;
		}
		else{
			// Unknown commands and known ones with the wrong word count, such as wait with no
			// time, both end up here.
			Console.WriteLine("Commands: wait SECONDS, click METHOD [ARG], key escape, drive SPEED SLIP, gameover, quit");
		}
	}

	/// <summary>The first script of the current scene of type T, as the tests look at it.</summary>
	public T Find<T>() {
		// Checks each object in creation order and takes the first whose GetComponent finds a T.
		// The result is null when none do.
		return objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c!=null);
	}

	/// <summary>What a player would see.</summary>
	public string Screen() {
		List<string> panels=new List<string>() , labels=new List<string>() , sprites=new List<string>() , active=new List<string>();
		foreach(GameObject o in objects){
			foreach(Component c in o.components){
				// Panels are listed with their alpha whether or not they are active or enabled.
				// Labels and sprites are listed only when enabled on an active object.
				if(c is UIPanel){panels.Add(o.name+" "+((UIPanel)c).alpha);}
				if(c is UILabel && ((UILabel)c).enabled && o.activeInHierarchy){labels.Add(o.name+" \""+((UILabel)c).text+"\"");}
				if(c is UISprite && ((UISprite)c).enabled && o.activeInHierarchy){sprites.Add(o.name);}
			}
			// Only bare objects and cars are listed, for example "ControlsPanel, MainCamera, Car1"
			// at the start of level 2. Script and widget objects never appear here.
			if(o.activeInHierarchy && (o.components.Count==0 || o.GetComponent<RCCCarControllerV2>()!=null)){active.Add(o.name);}
		}
		string screen="level "+Application.loadedLevel+", timeScale "+Time.timeScale+"\npanels: "+string.Join(", ",panels)+"\nlabels: "+string.Join(", ",labels)
			+"\nsprites: "+string.Join(", ",sprites)+"\nactive: "+string.Join(", ",active)+"\n";
		MainMenu menu=Find<MainMenu>();
		Rotation spinner=Find<Rotation>();
		// The camera and spinner lines appear only in the scenes that have them.
		if(menu!=null){screen+="menu camera "+menu.selectionCamera.transform.position+"\n";}
		if(spinner!=null){screen+="spinner "+spinner.transform.rotation+"\n";}
		return screen;
	}

	private static float Number(string word) {
		// Invariant culture makes "0.5" parse the same way in any locale. A word that isn't a
		// number throws out of Command.
		return float.Parse(word,CultureInfo.InvariantCulture);
	}

	/// <summary>Calls a public method of a script in the scene, as its button would, then runs a frame.</summary>
	private void Click(string method, string argument) {
		// The search includes inactive objects and disabled scripts. The first type that declares
		// the method wins, and DeclaredOnly leaves out inherited members such as GetComponent.
		foreach(Component c in objects.SelectMany(o => o.components)){
			MethodInfo info=c.GetType().GetMethod(method,BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			if(info!=null){
				ParameterInfo[] parameters=info.GetParameters();
				// Only methods with no parameters or one parameter fit. When no argument was
				// typed, the parameter's declared default value is passed instead.
				info.Invoke(c,parameters.Length==0 ? null : new object[]{argument ?? parameters[0].DefaultValue});
				Frame();
				return;
			}
		}
		Console.WriteLine("No script in this scene has "+method);
	}

	private IEnumerable<MonoBehaviour> Scripts() {
		foreach(GameObject o in objects){
			// Active and enabled are checked as the loop advances, so a change made by one
			// script's call affects which later scripts are yielded.
			foreach(MonoBehaviour script in o.components.OfType<MonoBehaviour>()){
				if(o.activeInHierarchy && script.enabled){yield return script;}
			}
		}
	}

	private static void Call(MonoBehaviour script, string method) {
		// Also looks at non-public methods, so scripts whose Start or Update is private still get
		// called. A script without the method is skipped.
		MethodInfo info=script.GetType().GetMethod(method,BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
		if(info!=null){info.Invoke(script,null);}
	}

	/// <summary>One frame as Unity runs it: Start before a script's first Update, then the scene change.</summary>
	private void Frame() {
		// The drive values go onto the cars before any Update, so this frame's scripts read them.
		// Each car's WheelCollider comes from Load.
		foreach(GameObject o in objects.Where(o => o.GetComponent<RCCCarControllerV2>()!=null)){
			o.GetComponent<RCCCarControllerV2>().speed=speed;
			o.GetComponent<WheelCollider>().sidewaysSlip=slip;
		}
		// Every newly active script gets Start before any script gets Update in the same frame. A
		// script enabled later starts in the first frame it is active.
		foreach(MonoBehaviour script in Scripts()){
			if(started.Add(script)){Call(script,"Start");}
		}
		foreach(MonoBehaviour script in Scripts()){Call(script,"Update");}
		Input.keyDown=Input.keyUp=KeyCode.None;
		// The new scene's first frame runs at once, so the screen shows it started.
		if(Application.levelToLoad>=0){
			// Load sets levelToLoad back to -1, so this call goes one level deep unless the new
			// scene's first frame asks for another load.
			Load(Application.levelToLoad);
			Frame();
		}
	}

	private GameObject Object(string name, GameObject parent=null) {
		// The parent matters only to activeInHierarchy. Every object is added to the flat list
		// either way.
		GameObject o=new GameObject(name,parent);
		objects.Add(o);
		return o;
	}

	private T Script<T>(string name) where T : Component, new() {
		return Object(name).AddComponent<T>();
	}

	private UIPanel Panel(string name, float alpha) {
		// The TweenAlpha goes on the same object, so its play calls change this panel's alpha.
		UIPanel panel=Script<UIPanel>(name);
		panel.alpha=alpha;
		panel.gameObject.AddComponent<TweenAlpha>();
		return panel;
	}

	/// <summary>Builds scene 0 (loading), 1 (menu) or 2 (level), wired as the inspector would.</summary>
	private void Load(int level) {
		objects=new List<GameObject>();
		Application.loadedLevel=level;
		// Without this reset, Frame would load the same scene again after every frame.
		Application.levelToLoad=-1;
		if(level==0){
			Script<LoadingScreen>("LoadingScreen");
			Script<Rotation>("Spinner");
		}
		if(level==1){
			MainMenu menu=Script<MainMenu>("MainMenu");
			menu.selectionCamera=Object("SelectionCamera");
			for(int i=1; i<=5; i++){
				// Car i sits at (10i, 2, -6) and faces i × 30 degrees. Car 2's point (20, 2, -6)
				// is the camera position that the menu test waits for.
				Transform point=new Transform { position=new Vector3(i*10f,2f,-6f) , rotation=Quaternion.Euler(10f,i*30f,0f) };
				// The fields are found by name, car1point to car5point.
				typeof(MainMenu).GetField("car"+i+"point").SetValue(menu,point);
			}
			menu.mainmenupanel=Panel("MainMenuPanel",1f);
			menu.carSelectionPanel=Panel("CarSelectionPanel",0f);
			menu.quitgamepanel=Panel("QuitGamePanel",0f);
			menu.nextSprite=Script<UISprite>("Next");
			menu.previousSprite=Script<UISprite>("Previous");
			menu.lockedSprite=Script<UISprite>("Locked");
			menu.unlockCarLabel=Script<UILabel>("UnlockCar");
			menu.costLabel=Script<UILabel>("Cost");
			menu.notenoughcashlabel=Script<UILabel>("NotEnoughCash");
			// The warning label starts out hidden, and its text is already set for when it is
			// shown.
			menu.notenoughcashlabel.text="NOT ENOUGH POINTS";
			menu.notenoughcashlabel.enabled=false;
			menu.carNameLabel=Script<UILabel>("CarName");
			menu.pointsLabel=Script<UILabel>("Points");
			Script<StartAppBackPlugin>("BackKey");
		}
		if(level==2){
			General general=Script<General>("General");
			general.controlspanel=Object("ControlsPanel");
			general.maincamera=Object("MainCamera");
			general.controlsselectionpanel=Panel("ControlsSelectionPanel",0f);
			general.gameoverpanel=Panel("GameOverPanel",0f);
			general.quitgamepanel=Panel("QuitGamePanel",0f);
			general.pausegamepanel=Panel("PauseGamePanel",0f);
			general.speedLabel=Script<UILabel>("Speed");
			// These four labels are shared by all five cars' drift scripts.
			UILabel score=Script<UILabel>("Score") , mainscore=Script<UILabel>("MainScore") , multiplier=Script<UILabel>("Multiplier") , title=Script<UILabel>("Title");
			for(int i=1; i<=5; i++){
				GameObject car=Object("Car"+i);
				car.AddComponent<RCCCarControllerV2>();
				SlowMotion drift=car.AddComponent<SlowMotion>();
				// The same collider is the one that Frame writes the slip into.
				drift.wheelcollider12=car.AddComponent<WheelCollider>();
				drift.scorelabel=score;
				drift.mainscorelabel=mainscore;
				drift.multiplierlabel=multiplier;
				drift.titlelabel=title;
				GameObject innercamera=Object("InnerCamera"+i,car);
				// Inactive, and also a child of the car, so it can appear on screen only while
				// both the camera and its car are active.
				innercamera.SetActive(false);
				typeof(General).GetField("car"+i).SetValue(general,car);
				typeof(General).GetField("innercamera"+i).SetValue(general,innercamera);
			}
		}
	}
}
