/*
 * Runs a heads-up console for one level: every fixed step it measures the RudeBear object against
 * a randomly chosen correct door and writes that level's win conditions and their live values to
 * the top-left text. When the conditions hold while the vertical axis is pressed, it calls Go on
 * the scene's fade object. Start gathers the child GUI elements by name, hides them and picks the
 * door. FixedUpdate then advances shared state, animates the noise overlay and dispatches on
 * levelnumber to one RenderLevel method. Update toggles the console with Tab, and showing it
 * silences the other audio. Progress flags live in PlayerPrefs and are cleared when level 0
 * starts.
 */
using UnityEngine;

/// <summary>
/// Start publishes this instance through the static console field, so a second instance in the
/// scene would overwrite it.
/// </summary>
public class Console : MonoBehaviour {

	/// <summary>
	/// The five GUI fields are filled in Start from direct children named Console, Topleft,
	/// PressTab, Face and Noise; only Noise is null-checked before use, so the other four children
	/// must exist.
	/// </summary>
	GUITexture background;
	GUITexture face;
	GUIText Topleft;
	GUIText BottomRight;
	GUITexture Noise;

	/// <summary>
	/// Zeroes the g and b keys and the numeric keys 0 through 19; the RenderLevel methods set keys
	/// in that range to 1 when up is pressed near a door without meeting the win conditions.
	/// </summary>
	void ResetGame(){
		PlayerPrefs.SetInt ("g",0);
		PlayerPrefs.SetInt ("b",0);
		for(int i = 0; i < 20; i++){
			// Keys are the index as a string, the same form RenderLevel11 to 13 build from
			// levelnumber.
			PlayerPrefs.SetInt(i+"",0);
		}
	}

	/// <summary>
	/// Frames cycled onto the Noise texture by FixedUpdate while the console is shown; they only
	/// cycle when there are more than two.
	/// </summary>
	public Texture[] noises;
	/// <summary>
	/// Counts fixed steps so the noise frame advances on every third step.
	/// </summary>
	int noisecounter;
	int noiseindex;

	/// <summary>
	/// True between Visible and Invisible; it chooses the Tab branch in Update and gates the noise
	/// overlay in FixedUpdate.
	/// </summary>
	bool visible;
	/// <summary>
	/// Time.time when Start ran; levels 5, 7, 10 and 13 compare the elapsed time since then against
	/// their limits.
	/// </summary>
	public float starttime;
	/// <summary>
	/// Set by Visible and not cleared in this class; levels 1 and 2 need it to win.
	/// </summary>
	bool consoleused;
	/// <summary>
	/// Largest RudeBear y seen by RenderLevel6, starting from 0, so a level lying wholly below 0
	/// never raises it.
	/// </summary>
	float highestpoint;

	Transform RudeBear;
	GameObject CorrectDoor;
	public static Console console;
	/// <summary>
	/// Starts at 0.5; FixedUpdate raises it only while strictly between 0 and 1. A value of exactly
	/// 0 therefore stays 0, which levels 3 and 7 require.
	/// </summary>
	public float inwater;

	/// <summary>
	/// Values outside 0 to 15 match no RenderLevel method, so nothing is drawn or checked; 0 also
	/// triggers ResetGame in Start.
	/// </summary>
	public int levelnumber;
	/// <summary>
	/// Fixed-step counter used only by RenderLevel15 to move the door every 500 steps.
	/// </summary>
	int levelcounter;
	/// <summary>
	/// Compared for exact equality, with 50 in level 11 and 10000 in level 13.
	/// </summary>
	public float coins;

	void Start () {

		levelcounter = 0;
		coins = 0;

		if (levelnumber == 0){
			ResetGame ();
		}

		noisecounter = 0;
		noiseindex = 0;
		highestpoint = 0;
		starttime = Time.time;
		inwater = 0.5f;
		console = this;
		consoleused = false;
		// The scene must contain a RudeBear component; FindObjectOfType gives null otherwise and
		// reading transform would throw.
		RudeBear = (FindObjectOfType (typeof(RudeBear)) as RudeBear).transform;
		// Iterating a Transform visits only its direct children; a later child with the same name
		// overwrites the earlier match.
		foreach(Transform t in transform){
			if (t.name == "Console"){
				background = t.guiTexture;
			}else if (t.name == "Topleft"){
				Topleft = t.guiText;
			}else if (t.name == "PressTab"){
				BottomRight = t.guiText;
			}else if (t.name == "Face"){
				face = t.guiTexture;
			}else if (t.name == "Noise"){
				Noise = t.guiTexture;
			}
		}
		// Hides the console before the door is assigned; Tab shows it.
		Invisible ();
		AssignDoors ();
	}

	/// <summary>
	/// When set, FixedUpdate scales its local y to inwater times 69, so an inwater of 0.5 gives
	/// 34.5.
	/// </summary>
	GameObject bar;

	/// <summary>
	/// Shows the four console elements and marks the console as used. With a Noise element, every
	/// AudioSource is muted and the noise source alone is started; its texture stays hidden until
	/// FixedUpdate enables it. Without Noise, the global listener volume drops to 0.
	/// </summary>
	void Visible(){
		consoleused = true;
		visible = true;
		background.enabled = true;
		Topleft.enabled = true;
		BottomRight.enabled = true;
		face.enabled = true;
		if (Noise != null){
			foreach (AudioSource src in FindObjectsOfType(typeof(AudioSource))){
				src.mute = true;
			}
			// The loop above also muted the noise source, so it is unmuted only after the loop.
			Noise.GetComponent <AudioSource>().Play();
			Noise.enabled = false;
			Noise.GetComponent <AudioSource>().mute = false;

		}else{
			AudioListener.volume = 0.0f;
		}
	}
	/// <summary>
	/// Restores the listener volume to 1 and hides the elements; with Noise present, sources are
	/// unmuted and the noise source is then muted, stopped and hidden.
	/// </summary>
	void Invisible(){
		visible = false;
		AudioListener.volume = 1.0f;
		background.enabled = false;
		Topleft.enabled = false;
		BottomRight.enabled = false;
		face.enabled = false;
		if (Noise != null){
			foreach (AudioSource src in FindObjectsOfType(typeof(AudioSource))){
				if (src.gameObject.name != "New Text" || src.gameObject != RudeBear){
					src.mute = false;
				}
			}
			// This runs after the loop, so the noise source is muted again after the loop has
			// unmuted every source.
			Noise.GetComponent <AudioSource>().mute = true;
			Noise.GetComponent <AudioSource>().Stop();
			Noise.enabled = false;
		}
	}

	/// <summary>
	/// Picks a random Door-tagged object, retrying until its name is not FALSEDOOR, so at least one
	/// Door must have another name or the loop never ends. Any TrueDoor-tagged object then replaces
	/// the choice, and the last one found wins. With neither tag present CorrectDoor stays null,
	/// and every RenderLevel method reads its position.
	/// </summary>
	void AssignDoors(){
		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");
		int d = doors.Length;
		int r = Random.Range(0,d);
		if (d > 0){
			do {
				r = Random.Range(0,d);
				CorrectDoor = doors[r];
			}while(CorrectDoor.name == "FALSEDOOR");
		}
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("TrueDoor")){
			CorrectDoor = door;
		}
	}

	/// <summary>
	/// Moves the correct door to a random "Door" other than the current one and other than the door
	/// nearest RudeBear, so the target never stays or lands right beside the player. With two doors
	/// or fewer there may be no such door, so the correct door stays.
	/// </summary>
	void ReAllocateDoors(){
		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");
		int d = doors.Length;
		GameObject last = CorrectDoor;
		GameObject nearest = null;
		float nearestdist = Mathf.Infinity;
		// Skipping last makes nearest a different object from last, so when there are more than
		// two doors at least one candidate passes the retry test and the loop ends.
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			if (door != last){
				float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
				if (nearestdist > dist){
					nearestdist = dist;
					nearest = door;
				}
			}
		}

		int r = Random.Range(0,d);
		// For example, with doors A (current), B (nearest of the others) and C, the loop can only
		// settle on C.
		if (d > 2){
			do {
				r = Random.Range(0,d);
				CorrectDoor = doors[r];
			}while(CorrectDoor == last || CorrectDoor == nearest);
		}
	}

	/// <summary>
	/// Wins on up within 2 of the correct door once the console has been opened. A miss within 2 of
	/// the correct door or of any Door sets g when the nearest Door is named gooddoor, and b when
	/// it has any other name.
	/// </summary>
	void RenderLevel1(){

		// Vector3 positions convert to Vector2 here, so z is dropped and only x and y count.
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		// This is an axis reading taken every fixed step, not a single press, so holding up
		// repeats the whole check on each step.
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\nC == True\n\nA: " + distance + "\nB: " + pressingup + "\nC: " + consoleused;
		float best = Mathf.Infinity;
		string doorname = "";
		// best ends as the distance to the nearest Door-tagged object; with no Door it stays
		// infinite and every best < 2 test fails.
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}

		if (pressingup){
			if (consoleused && distance < 2){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				if (doorname == "gooddoor"){
					PlayerPrefs.SetInt("g", 1);
				}else{
					PlayerPrefs.SetInt("b", 1);
				}
			}
		}
	}

	/// <summary>
	/// Only the distance to the correct door and the up input decide this level, and it sets no
	/// progress key.
	/// </summary>
	void RenderLevel0(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\n\nA: " + distance + "\nB: " + pressingup;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}

		if (pressingup && distance < 2){
			(FindObjectOfType(typeof(fade)) as fade).Go();
		}
	}

	/// <summary>
	/// The same tests as level 1, but a miss near a door sets key 2 whatever the nearest door is
	/// called.
	/// </summary>
	void RenderLevel2(){
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\nC == True\n\nA: " + distance + "\nB: " + pressingup + "\nC: " + consoleused;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (consoleused && distance < 2){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("2",1);
			}
		}
	}

	void RenderLevel3(){
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);

		bool win = false;

		// inwater starts at 0.5 and FixedUpdate pushes it toward 1, so it passes only after
		// something sets it to exactly 0.
		win = distance < 2 && pressingup && inwater == 0;

		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\nC == 0\n\nA: " + distance + "\nB: " + pressingup + "\nC: " + inwater;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print ("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("3",1);
			}
		}
	}

	/// <summary>
	/// The else branch runs only when the correct door is 2 or more away, so key 4 is set when up
	/// is pressed within 2 of some other Door.
	/// </summary>
	void RenderLevel4(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\n\nA: " + distance + "\nB: " + pressingup;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (distance < 2){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("4",1);
			}
		}
	}

	void RenderLevel5(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;

		bool win = false;
		// The window is strictly over 10 and at most 12 seconds after Start. For example, up at
		// the door at 11.5 s wins, while at 9 s or 12.5 s it sets key 5 instead.
		win = distance < 2 && pressingup && timer > 10 && timer <= 12;

		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\n10 < C <= 12\n\nA: " + distance + "\nB: " + pressingup + "\nC: " + timer.ToString("0.00");
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("5",1);
			}
		}
	}

	void RenderLevel6(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;
		
		bool win = false;
		win = distance < 2 && pressingup;

		float y = (RudeBear.transform.position.y);
		// Recorded every step before the latch check, so one step above 45 is enough even if the
		// player falls back down.
		if (y > highestpoint){
			highestpoint = y;
		}

		this.Topleft.text = "Latch Release Conditions:\nA > 45\n\nWin Conditions:\nB < 2\nC == True\n\nA: " + highestpoint + "\nB: " + distance + "\nC: " + pressingup;		
		if (highestpoint > 45){
			GameObject[] latches = GameObject.FindGameObjectsWithTag("Latch");
			foreach(GameObject latch in latches){
				if (latch.name == "k1"){
					// Destroy takes effect at the end of the frame; after that the k1 latch no
					// longer appears in the tag search.
					Destroy(latch);
				}
			}
		}

		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print ("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("6",1);
			}
		}
	}

	void RenderLevel7(){

		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;

		bool win = false;
		// Requires under 10 seconds since Start and inwater exactly 0 at the moment up is pressed
		// at the door.
		win = distance < 2 && pressingup && timer < 10 && inwater == 0;

		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\nC =< 10\nD == 0\n\nA: " + distance.ToString("0.00") + "\nB: " + pressingup + "\nC: " + timer.ToString("0.00") + "\nD: " + inwater.ToString("0.00");
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("7",1);
			}
		}
	}

	void RenderLevel8(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;
		string switches = "";
		// Builds a string with one character per switch in the order of their names.
		// Switches 2, 3 and 5 read "1" when not blue; switches 1 and 4 read "1" when blue.
		// Switches with other names add nothing.
		GameObject[] sws = GameObject.FindGameObjectsWithTag("Switch");
		// Ordinal sorting keeps the names 1 to 5 in that order, so each character position belongs
		// to one switch whatever order the tag search returned. Every Switch-tagged object with
		// one of these names needs a Switch component.
		System.Array.Sort(sws, (a, b) => string.CompareOrdinal(a.name, b.name));
		foreach(GameObject sw in sws){
			if (sw.name == "1"){
				if (sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "2"){
				if (!sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "3"){
				if (!sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "4"){
				if (sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "5"){
				if (!sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}
		}

		bool win = false;
		// Traced through the mapping above, 01011 means switches 1 and 2 not blue, 3 and 4 blue
		// and 5 not blue. A missing switch shortens the string, so it can never match.
		win = distance < 2 && pressingup && switches == "01011";

		Topleft.text = "Win Conditions:\nA < 2\nB == True\nC == 01011\n\nA: " + distance.ToString("0.00") + "\nB: " + pressingup + "\nC: " + switches;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print ("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("8",1);
			}
		}
	}

	/// <summary>
	/// Same rules as level 4, with key 9 set on a miss near another Door.
	/// </summary>
	void RenderLevel9(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);

		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\n\nA: " + distance + "\nB: " + pressingup;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		
		if (pressingup){
			if (distance < 2){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("9",1);
			}
		}
	}

	void RenderLevel10(){

		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;
		
		string switches = "";
		// Only switches 1 to 3 count here, using the same mapping as level 8.
		GameObject[] sws = GameObject.FindGameObjectsWithTag("Switch");
		System.Array.Sort(sws, (a, b) => string.CompareOrdinal(a.name, b.name));
		foreach(GameObject sw in sws){
			if (sw.name == "1"){
				if (sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "2"){
				if (!sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}else if (sw.name == "3"){
				if (!sw.GetComponent<Switch>().blue){
					switches += "1";
				}else{
					switches += "0";
				}
			}
		}

		float y = (RudeBear.transform.position.y);
		bool win = false;
		// Needs more than 20 seconds since Start, a position below y 0, up, and under 2 from the
		// correct door.
		win = distance < 2 && pressingup && y < 0 && timer > 20;

		Topleft.text = "Latch Release Conditions:\nA == 010 \nB <= 10\n\nWin Conditions:\nB > 20\nC == True\nD <= 2\nE < 0\n\nA: " + switches + "\nB: " + timer.ToString("0.00") + "\nC: " + pressingup + "\nD: " + distance.ToString("0.00") + "\nE: " + y;
		// 010 means switches 1 and 2 not blue and switch 3 blue. All Latches are destroyed only if
		// that holds before 10 seconds have passed.
		if (switches == "010" && timer < 10){
			print(switches);
			GameObject[] latches = GameObject.FindGameObjectsWithTag("Latch");
			foreach(GameObject latch in latches){
				Destroy(latch);
			}
		}

		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print ("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				PlayerPrefs.SetInt("10",1);
			}
		}
	}

	void RenderLevel11(){

		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;

		bool win = false;
		// Exact float equality, so coins must land on 50 precisely.
		win = distance < 2 && pressingup && coins == 50;

		this.Topleft.text = "Win Conditions:\nA < 2\nB == True\nC == 50\n\nA: " + distance + "\nB: " + pressingup + "\nC: " + coins;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				print ("Correct!");
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (distance < 2 || best < 2){
				// The key comes from levelnumber, which is "11" when this level is selected.
				PlayerPrefs.SetInt(levelnumber+"",1);
			}
		}
	}

	void RenderLevel12(){
		
		float distancex = Mathf.Abs(RudeBear.transform.position.x - CorrectDoor.transform.position.x);
		float distancey = Mathf.Abs(RudeBear.transform.position.y - CorrectDoor.transform.position.y);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;

		bool win = false;
		// x and y offsets are tested separately rather than as one distance. For example, offsets
		// 0.8 and 1.4 pass, while 0.8 and 1.6 fail. Up is checked only by the enclosing branch.
		win = distancex < 1 && distancey < 1.5f;

		this.Topleft.text = "Win Conditions:\nA < 1\nB < 1.5\nC == True\n\nA: " + distancex + "\nB: " + distancey + "\nC: " + pressingup;
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (best < 2){
				PlayerPrefs.SetInt(levelnumber+"",1);
			}
		}
	}


	void RenderLevel13(){

		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		float timer = Time.time-starttime;
		bool win = false;
		// Up is not part of win; Go is still reached only inside the pressingup branch.
		win = distance < 2 && coins == 10000 && timer < 25;
		// Reads the first Switch found, so the level must contain exactly the switch meant to
		// control the latches.
		bool blueswitch = (FindObjectOfType (typeof(Switch)) as Switch).blue;

		string coinstr = "0";
		// The displayed count is 0 for any value other than 10000, not the real total.
		if (coins == 10000){
			coinstr = "10,000";
		}

		print (coins);
		this.Topleft.text = "Latch Release Conditions:\nA == False\n\nWin Conditions:\nB < 2\nC == True\nD == 10,000\nE < 25\n\nA: " + blueswitch + "\nB: " + distance.ToString("0.00") + "\nC: " + pressingup + "\nD: " + coinstr + "\nE: " + timer.ToString("0.00");
		// Checked every step, so all Latches are destroyed as soon as the switch is not blue.
		if (!blueswitch){
			GameObject[] latches = GameObject.FindGameObjectsWithTag("Latch");
			foreach(GameObject latch in latches){
					Destroy(latch);
			}
		}
		float best = Mathf.Infinity;
		string doorname = "";
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
			float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
			if (best > dist){
				best = dist;
				doorname = door.name;
			}
		}
		
		if (pressingup){
			if (win){
				(FindObjectOfType(typeof(fade)) as fade).Go();
			}else if (best < 2){
				PlayerPrefs.SetInt(levelnumber+"",1);
			}
		}
	}

	void RenderLevel14(){
		
		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);
		bool win = false;

		// The first Cubespin component found must exist; its enabled flag is part of the win.
		bool cubespin = (FindObjectOfType(typeof(Cubespin)) as Cubespin).enabled;

		win = (distance < 2 && cubespin);

		this.Topleft.text = "Win Conditions:\nA == True\nB < 2\nC == True\n\nA: " + cubespin + "\nB: " + distance.ToString("0.00") + "\nC: " + pressingup;
			float best = Mathf.Infinity;
			string doorname = "";
			foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
				float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
				if (best > dist){
					best = dist;
					doorname = door.name;
				}
			}
			
			// A miss at this level sets no progress key.
			if (pressingup){
				if (win){
					(FindObjectOfType(typeof(fade)) as fade).Go();
				}
			}
	}

	void RenderLevel15(){

		float distance = Vector2.Distance (RudeBear.transform.position, CorrectDoor.transform.position);
		bool pressingup = (Input.GetAxis ("Vertical") > 0.1f);

		// Every 500 fixed steps the correct door moves through ReAllocateDoors; at a 0.02 s fixed
		// step, that is every 10 seconds.
		levelcounter++;
		if (levelcounter >= 500){
			ReAllocateDoors();
			levelcounter = 0;
		}

		float timer = Mathf.Sin(Time.time);
		float low = -0.4f;
		float high = 0.4f;
		bool win = false;
		// sin(Time.time) lies strictly between -0.4 and 0.4 for about 0.41 s on each side of every
		// multiple of pi seconds. For example, at t = 3.2 s it is about -0.06 (inside), while at t
		// = 1.6 s it is about 1.0 (outside).
		win = distance < 2 && timer > low && timer < high;
		
		this.Topleft.text = "Win Conditions:\n" + low.ToString("0.00") + " < A < " + high.ToString("0.00") + "\nB < 2\n\nA: " + timer.ToString("0.00") + "\nB:" + distance;
			float best = Mathf.Infinity;
			string doorname = "";
			foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door")){
				float dist = Vector2.Distance(this.RudeBear.transform.position, door.transform.position);
				if (best > dist){
					best = dist;
					doorname = door.name;
				}
			}
			
			if (pressingup){
				if (win){
					(FindObjectOfType(typeof(fade)) as fade).Go();
				}else if (best < 2){
				}
			}
	}

	/// <summary>
	/// Runs once per physics step: it advances inwater, animates the noise while the console is
	/// shown, scales bar, and then runs the level check. All win tests therefore run at the
	/// fixed-step rate.
	/// </summary>
	void FixedUpdate () {
		// Starting from 0.5, each step adds 0.01 and the value clamps to 1 after about 50 steps;
		// at 0 or below it is left unchanged.
		if (inwater < 1 && inwater > 0){
			inwater += 0.01f;
		}else if (inwater >= 1){
			inwater = 1;
		}

		if (Noise != null && visible){
			// The noise source is restarted whenever it has stopped while the console is shown.
			if (!Noise.GetComponent <AudioSource>().isPlaying){
				Noise.GetComponent <AudioSource>().Play();
			}
			noisecounter++;
			if (noisecounter == 3){
				noisecounter = 0;
				// With two or fewer frames, the texture is never swapped here.
				if (noises.Length > 2){
					noiseindex++;
					if (noiseindex == noises.Length){
						noiseindex = 0;
					}
					Noise.texture = noises [noiseindex];
				}
			}
			// The nearest Magnet sets the fade. Text alpha is 27 times its distance, capped at
			// 255, and the noise gets the remaining alpha and volume. For example, a magnet 5
			// units away gives 135 for the text, 120 for the noise and a volume near 0.47; from
			// about 9.44 units up the text is opaque and the noise silent. With no Magnet, best is
			// infinite and the cap gives 255.
			float best = Mathf.Infinity;
			foreach(GameObject magnet in GameObject.FindGameObjectsWithTag("Magnet")){
				float dist = Vector2.Distance(this.RudeBear.transform.position, magnet.transform.position);
				if (dist < best){
					best = dist;
				}
			}
			int value = Mathf.FloorToInt(Mathf.Min (255,27*best));
			Color32 colourblaze = new Color32(30,255,30,(byte)value);

			Topleft.color = colourblaze;
			BottomRight.color = colourblaze;
			face.color = colourblaze;
			Noise.color = new Color32(30,255,30,(byte)(255-value));
			Noise.GetComponent <AudioSource>().volume = 1-(value/255f);
			// This is where the noise texture becomes visible, since Visible left it disabled.
			Noise.enabled = true;
		}

		if (bar != null){
			bar.transform.localScale = new Vector3(bar.transform.localScale.x,Mathf.Max(inwater*69f,0),bar.transform.localScale.z);
		}

		// Only one RenderLevel method runs per step, chosen by levelnumber.
		if (levelnumber == 0){
			RenderLevel0();
		}else if (levelnumber == 1){
			RenderLevel1();
		}else if (levelnumber == 2){
			RenderLevel2();
		}else if (levelnumber == 3){
			RenderLevel3();
		}else if (levelnumber == 4){
			RenderLevel4();
		}else if (levelnumber == 5){
			RenderLevel5();
		}else if (levelnumber == 6){
			RenderLevel6();
		}else if (levelnumber == 7){
			RenderLevel7();
		}else if (levelnumber == 8){
			RenderLevel8();
		}else if (levelnumber == 9){
			RenderLevel9();
		}else if (levelnumber == 10){
			RenderLevel10();
		}else if (levelnumber == 11){
			RenderLevel11();
		}else if (levelnumber == 12){
			RenderLevel12();
		}else if (levelnumber == 13){
			RenderLevel13();
		}else if (levelnumber == 14){
			RenderLevel14();
		}else if (levelnumber == 15){
			RenderLevel15();
		}
	}

	/// <summary>
	/// GetKeyDown is true only during the frame of the press, so Tab is read here each frame rather
	/// than in FixedUpdate.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Tab)){
			if (visible){
				Invisible ();
			}else{
				Visible ();
			}
		}
	}
}
