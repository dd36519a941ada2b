/*
 * Drives one player character in a 2D Unity game. Update reads pause and weapon-switch input, and
 * FixedUpdate runs movement, jumping, firing, ammo regeneration, sprite animation and scripted
 * dialogue. The collision callbacks set grounded, wall-jump and damage state, which FixedUpdate
 * reads on the next step. Coroutines time out short-lived flags such as the fire cooldown, jump
 * lock, hit flashing and wall-jump readiness. Weapons 0 to 4, held in guntype, each choose a
 * sprite set, an ammo slot and a movement variant. Once the character peaks in the air with
 * superinputallowed set, control passes to a separate transformed sprite object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RudeBear : MonoBehaviour
{
    //ALL SPRITES

    List<AudioSource> pausedsources;

    public GameObject death;

	/// <summary>
	/// Active walking frames, pointed at one of the five per-weapon arrays by Settype. The
	/// animation code wraps at frame 4, so each set needs at least four sprites.
	/// </summary>
	Sprite[] walking;
	public Sprite[] walkingblack;
	public Sprite[] walkingwhite;
	public Sprite[] walkingnormal;
	public Sprite[] walkingrobot;
	public Sprite[] walkingzombie;

	/// <summary>
	/// Current health. Flash and projectile hits lower it, and a value of zero or below leads to
	/// Die.
	/// </summary>
	int hp;
	int maxhp;

	public GameObject rudetext;

	public Sprite[] saiyanwalk;
	public Sprite[] saiyanwalkright;
	public Sprite saiyanjump;
	public Sprite saiyanfly;
	public Sprite saiyansummon;
	public Sprite saiyanattack;
	public Sprite saiyanwall;
	public Sprite saiyanjumpleft;
	public Sprite saiyanflyleft;
	public Sprite saiyansummonleft;
	public Sprite saiyanattackleft;
	public Sprite saiyanwallleft;
	public Sprite saiyanstandright;
	public Sprite saiyanstandleft;
	public Sprite saiyandeadright;
	public Sprite saiyandeadleft;
	public Sprite saiyantransformright;
	public Sprite saiyantransformleft;
	/// <summary>
	/// Index into walking, reset to 0 once it reaches 4 in FixedUpdate, or when a newly chosen set
	/// is shorter.
	/// </summary>
	int currentframe;
	/// <summary>
	/// Physics steps since the walking frame last advanced.
	/// </summary>
	int walkcounter;
	public GameObject super;
	public GameObject light1;
	public GameObject light2;

	public Sprite walling;
	public Sprite wallingleft;
	/// <summary>
	/// Active jump sprite, chosen by Settype together with walking.
	/// </summary>
	private Sprite jumping;
	public Sprite jumpingnormal;
	public Sprite jumpingblack;
	public Sprite jumpingwhite;
	public Sprite jumpingrobot;
	public Sprite jumpingzombie;
	public Sprite standing;
	public Sprite standingleft;

	//DECLARING CLASS VARIABLES

	public static RudeBear Bear;

    //BLOOOOOOD

    public GameObject bloodsound;

    public AudioClip smallhit;
    /// <summary>
    /// True while a Flash coroutine from a collision is running, so repeated contacts don't stack
    /// flashes; Flash clears it at the end.
    /// </summary>
    bool flashing;

    /// <summary>
    /// Setting the static here, in Awake, lets other scripts reach the player from their own Start,
    /// because Unity runs every Awake before any Start.
    /// </summary>
    void Awake()
    {
        Bear = this;
    }

	void Start ()
	{

		Setup();
	}

    /// <summary>
    /// Starts the damage coroutine directly, without the flashing check that the collision handlers
    /// use.
    /// </summary>
    public void flasher()
    {

        StartCoroutine(Flash());
    }

    /// <summary>
    /// Takes one point of damage and updates the health bar. If health is left above zero, it
    /// blinks the renderer between alpha 50 and 255 twelve times at 0.08 s per half, about 1.92 s
    /// in all. At zero or below it calls Die and clears flashing at once.
    /// </summary>
    IEnumerator Flash()
    {
        audio.PlayOneShot(smallhit);
        hp--;
        BarResize.Healthbar.Setvalue(hp, maxhp);

        if(hp <= 0)
        {
            Die();
        }
        else
        {


        int flashes = 0;

        while (flashes < 12)
        {
            renderer.material.color = new Color32(255, 255, 255, 50);

            yield return new WaitForSeconds(0.08f);
            renderer.material.color = new Color32(255, 255, 255, 255);

            yield return new WaitForSeconds(0.08f);

            flashes++;
        }
        }
        flashing = false;

    }

    /// <summary>
    /// Ammo per weapon, indexed by guntype. It is a float so it can refill and drain by fractions
    /// on each physics step.
    /// </summary>
    float[] ammo;
	float[] maxammo;
	/// <summary>
	/// Which weapons Settype may select; Setup unlocks only index 0.
	/// </summary>
	bool[] unlocked;

	/// <summary>
	/// Multiplier on run speed: 1 in normal mode, 1.5 after SaiyanSet.
	/// </summary>
	float speedmod;
	/// <summary>
	/// 0 lets any horizontal input set velocity; 1 allows only rightward input and -1 only
	/// leftward.
	/// </summary>
	int forbiddendirection;
	public bool superinputallowed;
	bool grounded;
	/// <summary>
	/// X component of a wall contact normal touched in the air with weapon 1. Its sign picks the
	/// push-off direction, and 0 means no wall jump is armed.
	/// </summary>
	float walljumpready;
	/// <summary>
	/// False from leaving a surface until A is released. Wall contact arms a wall jump only when
	/// this is true, and the held-jump boost runs only while it is false.
	/// </summary>
	bool jumpreleased;
	/// <summary>
	/// Ends the held-jump boost. It is set on landing, when vertical velocity turns negative, or
	/// when the boost cosine goes below zero.
	/// </summary>
	bool apexreached;
	float terminalvelocityx;
	float terminalvelocityy;
	float timeofjump;
	/// <summary>
	/// Upward velocity set at the start of a jump: 30 after setvel, 20 in transformed mode.
	/// </summary>
	float basejumpstrength;
	/// <summary>
	/// Scale of the extra upward velocity added on each step while the jump is held.
	/// </summary>
	float jumpstrength;
	/// <summary>
	/// Once true, every death handler returns without acting; only Setup clears it.
	/// </summary>
	bool deadsies;
	float timeoflastconnection;

    /// <summary>
    /// Switches stats into transformed mode: 5 hp, drag 3 instead of 6, base jump 20, boost 3, run
    /// multiplier 1.5, and camera pan mod doubled. The particle lifetimes set here are the ones
    /// each projectile hit later shrinks by 0.1 and 0.11.
    /// </summary>
    void SaiyanSet()
    {

        light1.GetComponent<ParticleSystem>().startLifetime = 0.5f;
        light2.GetComponent<ParticleSystem>().startLifetime = 0.55f;
        

        maxhp = 5;
        hp = 5;
        rigidbody2D.drag = 3;
        basejumpstrength = 20f;
        jumpstrength = 3f;
		speedmod = 1.5f;
		saiyanallowedtomove = true;
		Camera.main.GetComponent<Camerapan> ().mod = 2f;

    }


	/// <summary>
	/// Does nothing unless the weapon is unlocked; an index outside 0 to 4 throws at the unlocked
	/// lookup. A pending charge shot is released first, so switching away never leaves a charge
	/// attached to ActionPoint. It then swaps sprite sets, refreshes the visible sprite, and points
	/// both ammo bars at the new slot.
	/// </summary>
	void Settype(int number)
	{
		if (unlocked [number]) {
						// Each child of ActionPoint is a held charge blast; firing them toward the
						// facing side empties the charge before guntype changes.
						if (charging) {
								foreach (Transform t in ActionPoint.transform) {
										t.GetComponent<Megablast> ().Fire (rightface);
								}
								charging = false;
								audio.Stop ();
								audio.PlayOneShot (boom);
						}
				guntype = number;
				if (number == 0) {

						walking = walkingnormal;
						jumping = jumpingnormal;

				}


				else if (number == 1) {
						walking = walkingblack;
						jumping = jumpingblack;

				}  else if (number == 2) {
						walking = walkingrobot;
						jumping = jumpingrobot;

				} else if (number == 3) {
						walking = walkingwhite;
						jumping = jumpingwhite;

				} else if (number == 4) {
						walking = walkingzombie;
						jumping = jumpingzombie;

				}

				// In the air the new jump sprite shows at once; on the ground the current walking
				// frame of the new set is shown instead.
				if (!grounded) {
						setjump ();
				} else if (grounded) {
						// The new set may be shorter than the old one, so the frame index is
						// wrapped before it is used.
						if (currentframe >= walking.Length) {
								currentframe = 0;
						}
						GetComponent<SpriteRenderer> ().sprite = walking [currentframe];
				}

				BarResize.Ammo.Changebar (number);
				BarResize.Ammobar.Changebar (number);

				BarResize.Ammo.Setvalue (ammo [guntype], maxammo [guntype]);

		}
	}


	
	/// <summary>
	/// Returns every field to a fresh normal-mode start. Start calls it, and SaiyanOff calls it
	/// again. It relocks weapons 1 to 4, refills ammo, restores 10 hp and hides the dialogue text.
	/// </summary>
	void Setup () // Use this for initialization
	{
        ydown = false;
        xdown = false;
        startdown = false;
        ghostcount = 0;

        // Per-weapon capacity; the same values seed the starting ammo on the next line.
        maxammo = new float[]{ 30, 20, 10, 5, 4 };
		ammo = new float[]{ 30,20,10, 5, 4 };
		unlocked = new bool[]{ true, false, false, false, false };
        flashing = false;

        

        maxhp = 10;
        hp = 10;

        charging = false;
		allowedtofire = true;
        switchexplanation = false;
        switcherexplanation = false;
		jumping = jumpingnormal;
		walking = walkingnormal;

		// -1 matches no branch in textstuff, so no dialogue runs until Activate sets a step value.
		textsequence = -1;
		if(rudetext != null)
		rudetext.renderer.enabled = false;
		Camera.main.GetComponent<Camerapan> ().mod = 1f;

		animatedcounter = 0;

		rigidbody2D.drag = 6;
		doublejump = 0;
		saiyanallowedtomove = false;
		rightface = true;
		walkcounter = 0;
		currentframe = 0;
		walljumpready = 0;
        
		terminalvelocityx = 500f;
		terminalvelocityy = 1000f;
		// These two values are overwritten by setvel three lines below, so the effective jump is
		// 30 with a 6.6 boost.
		basejumpstrength = 16f;
		jumpstrength = 7.2f;
		setvel();
		grounded = false;
        jumpreleased = true;
        apexreached = false;
        inputallowed = true;
		jumpboost = 0;
        deadsies = false;
        squishies = false;
        nope = false;
        superinputallowed = false;
		animated = false;
		speedmod = 1f;
		jumptime = 0f;
        bdown = false;
    }

    /// <summary>
    /// Clears forbiddendirection at once; the 0.2 s wait that follows has no further effect.
    /// </summary>
    IEnumerator walljumpceaser()
    {
        forbiddendirection = 0;

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Trigger volumes handle instant death and pickups. A Drop id of -2 heals to full and -1
    /// refills every weapon's ammo. Any other id is treated as a weapon index: it heals, refills,
    /// unlocks that weapon and selects it. The pickup is destroyed in every one of these branches.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Hit)
    {     

        if (Hit.GetComponent<Collider2D>().tag == "Death")
        {
            Die();
        }

		if(Hit.GetComponent<Collider2D>().tag == "Upgrade")
		{

			if(Hit.GetComponent<Drop>().id == -2)
			{		
				hp = maxhp;
				BarResize.Healthbar.Setvalue(hp, maxhp);
				audio.PlayOneShot(getthing);
				
			}
			
			else if(Hit.GetComponent<Drop>().id == -1)
			{		
				
				for (int a = 0; a < ammo.Length; a++) {
					ammo[a] = maxammo[a];
				}
				BarResize.Ammo.Setvalue(ammo [guntype], maxammo[guntype]);
				audio.PlayOneShot(getthing);
				
			} else {
				
				audio.PlayOneShot(weaponget);
				
				hp = maxhp;
				BarResize.Healthbar.Setvalue(hp, maxhp);
				for (int a = 0; a < ammo.Length; a++) {
					
					ammo[a] = maxammo[a];
				}
				
				// The id must lie in 0 to 4 here, or the unlocked lookup throws.
				unlocked [Hit.GetComponent<Drop>().id] = true;
				
				Settype (Hit.GetComponent<Drop>().id);

			}

            Destroy(Hit.gameObject);

		}


	}



    /// <summary>
    /// Runs only once per life. It freezes input and movement, turns on blood particles and sound,
    /// and sets squishies. Unlike Die, it leaves the renderer and collider on and does not call
    /// Spawnstuff.
    /// </summary>
    public void squishdeath()
    {
        if(!deadsies)
        {
            deadsies = true;
            saiyanallowedtomove = false;
            inputallowed = false;

            squishies = true;
            

            blood.particleSystem.enableEmission = true;
            bloodsound.GetComponent<AudioSource>().enabled = true;
            blood.GetComponent<AudioSource>().enabled = true;


            StartCoroutine(waitandnameenter());
        }
    }

    /// <summary>
    /// Same steps as Drown and Fry: guarded by deadsies, input and movement stopped, blood effects
    /// enabled; the sprite and collider stay active.
    /// </summary>
    public void Wizardkill()
    {
        if (!deadsies)
        {
            saiyanallowedtomove = false;
            inputallowed = false;
            deadsies = true;
            

            blood.particleSystem.enableEmission = true;
            bloodsound.GetComponent<AudioSource>().enabled = true;
            blood.GetComponent<AudioSource>().enabled = true;


            StartCoroutine(waitandnameenter());
        }

    }

    public void Drown()
    {
        if (!deadsies)
        {
            inputallowed = false;
            saiyanallowedtomove = false;
            deadsies = true;
            

            blood.particleSystem.enableEmission = true;
            bloodsound.GetComponent<AudioSource>().enabled = true;
            blood.GetComponent<AudioSource>().enabled = true;


            StartCoroutine(waitandnameenter());
        }

    }

    public void Fry()
    {
        if (!deadsies)
        {
            saiyanallowedtomove = false;
            inputallowed = false;
            deadsies = true;
            

            blood.particleSystem.enableEmission = true;
            bloodsound.GetComponent<AudioSource>().enabled = true;
            blood.GetComponent<AudioSource>().enabled = true;


            StartCoroutine(waitandnameenter());
        }
    }

    /// <summary>
    /// Main death path, run once per life. It stops the camera's music, empties the health bar and
    /// calls Spawnstuff. It spawns the death effect, destroyed after 5 s, hides the sprite and
    /// disables the collider so no further contacts arrive.
    /// </summary>
    public void Die()
    {


        if (!deadsies)
        {
            Camera.main.GetComponent<AudioSource>().Stop();
            hp = 0;

            // With health at 0 the bar reads empty whatever the max, so the fixed 10 here matches
            // maxhp of 5 or 10 alike.
            BarResize.Healthbar.Setvalue(0, 10);

            Spawnstuff.spawn.Die();
            deadsies = true;
            GameObject Particle = Instantiate(death, transform.position, transform.rotation) as GameObject;
            Destroy(Particle, 5f);
            renderer.enabled = false;
            collider2D.enabled = false;
            GetComponent<AudioSource>().PlayOneShot(deathsound);


        }

    }



	/// <summary>
	/// Sets the dialogue step; textstuff picks it up on the next physics step.
	/// </summary>
	public void Activate(int id){
		textsequence = id;
		
	}

	






	/// <summary>
	/// Clears the text, appends one character every 0.03 s, holds for 1.5 s, then advances
	/// textsequence by one. A 22-character line takes 0.66 s to type plus the hold. That final
	/// increment moves the odd waiting value that textstuff left onto the next even step.
	/// </summary>
	public IEnumerator TypeText(string Chosenstring){
		
		rudetext.GetComponent<TextMesh> ().text = String.Empty;
		
		int count = 0;
		
		
		
		foreach (char letter in Chosenstring.ToCharArray()) {
			
			
			count ++;
			
			rudetext.GetComponent<TextMesh>().text += letter;
			
			yield return new WaitForSeconds(0.03f);
			
			
		}
		yield return new WaitForSeconds(1.5f);
		
		textsequence ++;
		
	}

    /// <summary>
    /// Waits to the end of the current frame and does nothing more.
    /// </summary>
    IEnumerator waitandnameenter()
    {
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// Plays this object's AudioSource on any contact while alive, except colliders named Fairy or
    /// dontbloop. Death-tagged contacts cause damage. Every other contact is checked point by point
    /// for a floor to land on or, with weapon 1 in the air, a wall to cling to. Layer 10 is skipped
    /// for ground checks.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Hit)
    {
		print ("ENTERED COLLISION");


		if (!deadsies &&  Hit.collider.name != "Fairy") {
						if (Hit.collider.name != "dontbloop") {
								GetComponent<AudioSource> ().Play ();
						}

						nope = false;
				}


        #region Projectile&Death&Fairy

        if (Hit.collider.tag == "Death")
        {
            // In normal mode any Death contact starts a flash. In transformed mode only colliders
            // not named Projectile do that; Projectile hits take one hp directly and dim both
            // lights.
            if (!superinputallowed)
            {
                if (!flashing)
                {
                    flashing = true;
                    StartCoroutine(Flash());
                }
            }
            else
            {
                if (Hit.collider.name != "Projectile")
                {
                    if (!flashing)
                    {
                        flashing = true;
                        StartCoroutine(Flash());
                    }
                }
                else
                {


                    hp--;
                    BarResize.Healthbar.Setvalue(hp, maxhp);
                    light1.GetComponent<ParticleSystem>().startLifetime -= 0.1f;
                    light2.GetComponent<ParticleSystem>().startLifetime -= 0.11f;
                    if (hp <= 0)
                    {
                        Die();

                    }
                }
            }
        }

        #endregion
        else
        {
            print("COUNTING CONTACTS");

            if (Hit.collider.gameObject.layer != 10)
            {

                // Objects with these names count as ground whatever the contact normals are.
                if(Hit.collider.gameObject.name == "smashy jumps(Clone)" || Hit.collider.gameObject.name == "smashy jumps")
                {
                    grounded = true;
                }

                foreach (ContactPoint2D contact in Hit.contacts)
                {
                    print(contact.normal.y);
                    // An upward-facing normal is a landing. It resets double jump and wall-jump
                    // state, and sets apexreached so no leftover held-jump boost fires after
                    // touching down.
                    if (contact.normal.y > 0.01f)
                    {
                        counter++;
                        forbiddendirection = 0;
                        grounded = true;
                        GetComponent<SpriteRenderer>().sprite = walking[0];
                        doublejump = 0;
                        walkcounter = 1;
                        jumpreleased = true;
                        walljumpready = 0;

                        apexreached = true;

                    }
                    else if (guntype == 1 && !grounded)
                    {


                        // Only near-vertical walls, with |normal.x| over 0.9, count. The sign of
                        // normal.x chooses the left or right wall sprite.
                        if (Mathf.Abs(contact.normal.x) > 0.9f)
                        {
                            if (contact.normal.x < 0)
                            {


                                if (superinputallowed && !inputallowed)
                                {
                                    super.GetComponent<SpriteRenderer>().sprite = saiyanwall;
                                }
                                else
                                {
                                    GetComponent<SpriteRenderer>().sprite = jumping;
                                }
                            }
                            else
                            {
                                if (superinputallowed && !inputallowed)
                                {
                                    super.GetComponent<SpriteRenderer>().sprite = saiyanwallleft;
                                }
                                else
                                {
                                    GetComponent<SpriteRenderer>().sprite = jumping;
                                }
                            }
                            if (jumpreleased)
                            {
                                // The wall jump is armed only if A was released since leaving the
                                // ground, so holding A from the previous jump does not trigger it.
                                walljumpready = contact.normal.x;
                            }
                        }


                    }

                }

            }
        }
    }


    /// <summary>
    /// Repeats the damage and ground checks on each step a contact persists. The flashing guard
    /// keeps one flash at a time, but a Projectile contact in transformed mode costs one hp on
    /// every Stay callback. The landing threshold here is 0.05 and landing does not change the
    /// sprite.
    /// </summary>
    void OnCollisionStay2D(Collision2D Hit)
    {
        #region Projectile&Death&Fairy
        if (Hit.collider.tag == "Death")
        {
            if (!superinputallowed)
            {
                if (!flashing)
                {
                    print(Time.time);
                    flashing = true;

                    StartCoroutine(Flash());
                }
            }
            else
            {
                if (Hit.collider.name != "Projectile")
                {
                    if (!flashing)
                    {
                        print(Time.time);
                        flashing = true;
                        StartCoroutine(Flash());
                    }
                }
                else
                {


                    hp--;
                    BarResize.Healthbar.Setvalue(hp, maxhp);
                    light1.GetComponent<ParticleSystem>().startLifetime -= 0.1f;
                    light2.GetComponent<ParticleSystem>().startLifetime -= 0.11f;
                    if (hp <= 0)
                    {
                        Die();

                    }
                }
            }
        }

        #endregion

        if (Hit.collider.gameObject.layer != 10)
        {

            if (Hit.collider.gameObject.name == "smashy jumps(Clone)" || Hit.collider.gameObject.name == "smashy jumps")
            {
                grounded = true;
            }

            // Time of the most recent non-layer-10 contact.
            timeoflastconnection = Time.time;
            foreach (ContactPoint2D contact in Hit.contacts)
            {

                if (contact.normal.y > 0.05f)
                {
                    grounded = true;
                    doublejump = 0;
                    jumpreleased = true;
                    walljumpready = 0;

                    apexreached = true;

                }
                else if (guntype == 1 && !grounded)
                {
                    if (Mathf.Abs(contact.normal.x) > 0.9f)
                    {
                        if (contact.normal.x < 0)
                        {


                            GetComponent<SpriteRenderer>().sprite = jumping;

                        }
                        else
                        {

                            GetComponent<SpriteRenderer>().sprite = jumping;

                        }

                        // nope blocks re-arming for 0.03 s after a wall jump, so the wall still
                        // being touched cannot arm the next jump at once.
                        if (jumpreleased && !nope)
                        {

                            walljumpready = contact.normal.x;

                        }
                    }


                }

            }

        }
    }

	/// <summary>
	/// Keeps a wall jump available for 0.2 s after leaving a contact, then disarms it.
	/// </summary>
	IEnumerator Walljumpdelay()
	{
		yield return new WaitForSeconds (0.2f);
		walljumpready = 0;
	}

    /// <summary>
    /// Leaving any contact not tagged Projectile marks the player airborne, even if another surface
    /// is still touched; Stay sets grounded again on the next step. With weapon 4, it moves the
    /// double jump to stage 1.
    /// </summary>
    void OnCollisionExit2D(Collision2D Hit)
    {
		if (Hit.collider.tag != "Projectile") 
        {
            jumptime = Time.time;
            if (guntype == 4)
            {
                doublejump = 1;
            }
		    grounded = false;
		    jumpreleased = false;
		    apexreached = false;


		    StartCoroutine (Walljumpdelay ());
        }
	}

    
    IEnumerator Nope()
    {
        yield return new WaitForSeconds(0.03f);
        nope = false;

    }

    /// <summary>
    /// Transformation animation. It shows the facing-side transform sprite on the super object,
    /// hides the normal sprite, and clears animated after 1 s.
    /// </summary>
    IEnumerator flash()
    {
        animated = true;
        if(rightface)
            super.GetComponent<SpriteRenderer>().sprite = saiyantransformright;
        else
            super.GetComponent<SpriteRenderer>().sprite = saiyantransformleft;
	    Bear.renderer.enabled = false;
        yield return new WaitForSeconds(1f);
		animated = false;

    }

    /// <summary>
    /// Drops an after-image with the current sprite, 10 units further back on z.
    /// </summary>
    void spawnghost()
    {
        GameObject Blast = Instantiate(ghost, transform.position + new Vector3(0, 0, 10), transform.rotation) as GameObject;
        Blast.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;

    }

    /// <summary>
    /// Edge flags for the Switch axis in each direction and for Pause, so a held input acts once
    /// per press.
    /// </summary>
    bool ydown;
    bool xdown;
    bool startdown;

    // === UPDATE OCCURS ONCE A FRAME ===

    void Update() {

        // A Pause press toggles: time scale 1 freezes the game and pauses every playing
        // AudioSource, remembering them; any other time scale resumes those sources and restores
        // 1.
        if (Input.GetAxisRaw("Pause") > 0.1f)
        {
            if (!startdown)
            {
                startdown = true;
                if (Time.timeScale == 1)
                {
                    pausedsources = new List<AudioSource>();
                    Time.timeScale = 0;
                    AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
                    foreach (AudioSource s in audios)
                    {
                        if (s.isPlaying){ 
                            pausedsources.Add(s); 
                            s.Pause();
                        }
                    }
                    
                    GetComponent<AudioSource>().PlayOneShot(clickenter);
                }
                else
                {
                    if (pausedsources != null)
                    {
                        foreach (AudioSource s in pausedsources)
                        {
                            s.Play();
                        }
                    }
                    Time.timeScale = 1;

                }
            }
        }

        else
        {
            startdown = false;
        }


		// Number keys select weapons directly; Settype ignores locked ones.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			Settype (0);
				}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			Settype (1);
		}
		if (Input.GetKeyDown (KeyCode.Alpha3)) {
			Settype (2);
		}
		if (Input.GetKeyDown (KeyCode.Alpha4)) {
			Settype (3);
		}
		if (Input.GetKeyDown (KeyCode.Alpha5)) {
			Settype (4);
		}

		// Cycles upward. From 4, or when the next weapon is locked, it wraps to 0; with 0, 1 and 2
		// unlocked, pressing on 2 goes to 0.
		if (Input.GetAxis ("Switch") > 0.1f) {
			if(!ydown){
				ydown = true;
				if(guntype == 4){
					Settype(0);
				}else if(!unlocked[guntype+1]){
					Settype(0);
				} else {
					Settype(guntype+1);
				}
			}
		} else {
			ydown = false;
		}

		// Cycles downward. From 0 it jumps to the highest unlocked weapon; otherwise it asks for
		// guntype-1, which Settype ignores if locked, so with only 0 and 2 unlocked it stays on 2.
		if (Input.GetAxis ("Switch") < -0.1f) {
			if(!xdown){
				xdown = true;
				if(guntype == 0){
					if(unlocked[4]){
						Settype(4);
					}else if(unlocked[3]){
						Settype(3);
					}else if(unlocked[2]){
						Settype(2);
					}else if(unlocked[1]){
						Settype(1);
					}
				}else{
					
					Settype(guntype-1);
				}

			}
			
		} else {
			xdown = false;
		}

	}

	/// <summary>
	/// Leaves transformed mode: hides the super sprite, shows the normal one, stops both light
	/// emitters, and fully resets state through Setup.
	/// </summary>
	public void SaiyanOff()
	{
        super.renderer.enabled = false;
        renderer.enabled = true;
		light1.GetComponent<ParticleSystem>().enableEmission = false;
		light2.GetComponent<ParticleSystem>().enableEmission = false;

        Setup();
		// Setup relocks the weapons, so the unlocked first weapon is selected again.
		Settype(0);
		inputallowed = true;
    }

    //TEXT STUFF WAAAAAAAH

    public AudioClip clickenter;
    public int textsequence;
    bool switcherexplanation;
    bool switchexplanation;

    /// <summary>
    /// Scripted dialogue state machine, polled on each physics step. Each even textsequence value
    /// runs one step and bumps the value to odd so it does not repeat; TypeText's final increment
    /// then lands on the next even step. Lines of spaces act as timed pauses. Steps that only hide
    /// the text end a sequence, and -116 and -88 hand over to Fairytext.
    /// </summary>
    void textstuff()
    {
        if(textsequence == -200)
        {
			print ("Is this working?");
            inputallowed = false;
            textsequence++;

            string[] textz = {
                "                      "
            };
            // With int arguments Random.Range excludes the maximum, so each one-element list
            // always yields index 0.
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -198)
        {
            inputallowed = false;
            textsequence++;

            string[] textz = {
                "That's what I thought."
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;

        }

        if (textsequence == -196)
        {
            textsequence++;

            rudetext.renderer.enabled = false;
        }

        if (textsequence == -108)
        {
            inputallowed = false;
            textsequence++;

            string[] textz = {
                ".. It's all gone."
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;

        }

        if (textsequence == -106)
        {
            textsequence++;

            string[] textz = {
                "   "
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -104)
        {
            textsequence++;

            string[] textz = {
                ".. There's nothing left."
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -102)
        {
            // Jumps to -121, so the finished TypeText lands on -120 and the sequence continues
            // there.
            textsequence = -121;

            string[] textz = {
                "    "
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -120)
        {
            textsequence++;

            string[] textz = {
                ".. I'm done."
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -118)
        {
            textsequence++;

            string[] textz = {
                "    "
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -116)
        {
            Fairytext.fairy.Activate(-100);
            textsequence++;

            rudetext.renderer.enabled = false;
        }

        if (textsequence == -96)
        {
            textsequence++;

            string[] textz = {
                ".. Why?"
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0,textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -94)
        {
            textsequence++;

            string[] textz = {
                "    "
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0, textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -92)
        {
            textsequence++;

            string[] textz = {
                "If you have all the answers..\nThen why?"
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0, textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -90)
        {
            textsequence++;

            string[] textz = {
                "      "
            };
            StartCoroutine(TypeText(textz[UnityEngine.Random.Range(0, textz.Length)]));
            rudetext.renderer.enabled = true;
        }

        if (textsequence == -88)
        {
            Fairytext.fairy.Activate(-90);
            textsequence++;

            rudetext.renderer.enabled = false;
        }
    }

    //BUT FIRST JUMPING
    bool jumpingallowed;
	/// <summary>
	/// Ground jump. It acts only if jumpingallowed, sets vertical velocity to basejumpstrength, and
	/// re-arms after 0.04 s. The field starts false, so the very first call only waits and arms it.
	/// FixedUpdate keeps calling this while A is held on the ground, so the jump comes on a later
	/// step.
	/// </summary>
	IEnumerator Jumpnowplz()
	{
		if(jumpingallowed){
			jumpingallowed = false;
			jumpboost = 0;
			timeofjump = Time.time;
			rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, basejumpstrength);
			grounded = false;
			setjump ();
		}
		yield return new WaitForSeconds (0.04f);
		jumpingallowed = true;
	}

	/// <summary>
	/// Sets jump values and gravity scale 18.2; only Setup calls it, and SaiyanSet later changes
	/// the jump values without touching gravity.
	/// </summary>
	void setvel(){
		basejumpstrength = 30f;
		jumpstrength = 6.6f;
		rigidbody2D.gravityScale = 18.2f;

		}


	void setjump()
	{
		GetComponent<SpriteRenderer> ().sprite = jumping;
	}

    //ATTACK
    public GameObject j1;
    public GameObject j2;
    float subtract;
    /// <summary>
    /// Fire cooldown flag: cleared at the start of a shot and set again after the wait.
    /// </summary>
    bool allowedtofire;
    /// <summary>
    /// Muzzle transform; its children are the held charge blasts that the release code fires.
    /// </summary>
    public GameObject ActionPoint;
	int guntype;
    /// <summary>
    /// True while a weapon-3 charge blast is held on ActionPoint; FixedUpdate drains ammo while it
    /// is set.
    /// </summary>
    public bool charging;
    bool bdown;
  
   

	public AudioClip gunsound;
	public AudioClip chargesound;
	public AudioClip sine;
	public AudioClip boom;
	public AudioClip rocket;

	public AudioClip deathsound;
	public AudioClip bonesound;

	public GameObject blood;
	public AudioClip weaponget;
	public AudioClip getthing;
    /// <summary>
    /// Clears the charge and stops the sound without firing the held blast.
    /// </summary>
    public void stopcharge()
    {
        charging = false;
        GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Fires one shot of the current weapon. Weapons 0 and 1 send one projectile at 30. Weapon 2
    /// does too, then waits an extra second, so rockets fire at most about once per 1.04 s. Weapon
    /// 4 throws three bones at 15, 10 and 5 on different z layers. Each of these costs one ammo.
    /// Weapon 3 instead starts a charge that FixedUpdate drains and releases.
    /// </summary>
    IEnumerator Fire()
    {
        if (allowedtofire)
        {

			allowedtofire = false;

            if(guntype == 0)
            {
                GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().PlayOneShot(gunsound);
                GameObject Blast = Instantiate(megablast, ActionPoint.transform.position + new Vector3(0, 0, 1), megablast.transform.rotation) as GameObject;
                float factor = 1f;

                Blast.rigidbody2D.velocity = new Vector2(factor * 30, 0);
				        ammo[guntype] -= 1;
				BarResize.Ammo.Setvalue(ammo [guntype], maxammo[guntype]);
                
            }
            else if(guntype == 1)
            {
				GetComponent<AudioSource>().PlayOneShot(sine);
                GameObject Blast = Instantiate(sineblast, ActionPoint.transform.position + new Vector3(0, 0, 1), megablast.transform.rotation) as GameObject;
                float factor = 1f;

                Blast.rigidbody2D.velocity = new Vector2(factor * 30, 0);
                ammo[guntype] -= 1;
				BarResize.Ammo.Setvalue (ammo [guntype], maxammo[guntype]);

            }
            else if (guntype == 2)
            {
				GetComponent<AudioSource>().PlayOneShot(rocket);
                GameObject Blast = Instantiate(rocketblast, ActionPoint.transform.position + new Vector3(0, 0, 1), megablast.transform.rotation) as GameObject;
                float factor = 1f;

                Blast.rigidbody2D.velocity = new Vector2(factor * 30, 0);
				ammo[guntype] -= 1;
				BarResize.Ammo.Setvalue (ammo [guntype], maxammo[guntype]);

                yield return new WaitForSeconds(1);
            }

			else if (guntype == 3)
			{

				// Any earlier charge blast still attached is destroyed, so only one is ever held.
				foreach (Transform child in ActionPoint.transform) 
				{ 
					Destroy(child.gameObject); 
				}
				GetComponent<AudioSource>().PlayOneShot(chargesound);

                charging = true;
                GameObject Blast = Instantiate(chargeblast, ActionPoint.transform.position + new Vector3(0.2f, 0, -2), megablast.transform.rotation) as GameObject;
				Blast.transform.parent = ActionPoint.transform;
                

				BarResize.Ammo.Setvalue (ammo [guntype], maxammo[guntype]);
				
			}

			else if(guntype == 4)
			{
				GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().PlayOneShot(bonesound);
                GameObject Blast = Instantiate(bone, ActionPoint.transform.position + new Vector3(0, 0, 1), megablast.transform.rotation) as GameObject;
				GameObject Blast2 = Instantiate(bone, ActionPoint.transform.position + new Vector3(0, 0, -1), megablast.transform.rotation) as GameObject;
				GameObject Blast3 = Instantiate(bone, ActionPoint.transform.position + new Vector3(0, 0, 0), megablast.transform.rotation) as GameObject;
                float factor = 1f;

                Blast.rigidbody2D.velocity = new Vector2(factor * 15, 0);
				Blast2.rigidbody2D.velocity = new Vector2(factor * 10, 0);
				Blast3.rigidbody2D.velocity = new Vector2(factor * 5, 0);
				ammo[guntype] -= 1;
				BarResize.Ammo.Setvalue (ammo [guntype], maxammo[guntype]);
				
			}

            // Only the call that cleared allowedtofire restores it, limiting fire
            // to once per 0.04 seconds at minimum.
            yield return new WaitForSeconds(0.04f);
            allowedtofire = true;
        }
    }

    /// <summary>
    /// Drains 1/200 of the current weapon's max per call while ammo is positive. With max 10 each
    /// call takes 0.05, so 0.03 becomes -0.02, and the next call clamps it to 0.
    /// </summary>
    public void ammodown()
    {
        if(ammo[guntype] > 0)
            ammo[guntype] -= maxammo[guntype]/200;
        
        else
        {
            ammo[guntype] = 0;

        }

    }


    bool squishies;
    //ANYTHING & EVERYTHING
    public GameObject megablast;
    public GameObject chargeblast;
    public GameObject sineblast;
    public GameObject floorblast;
    public GameObject homingblast;
    public GameObject rocketblast;
    public GameObject bone;
	
    /// <summary>
    /// Count of landings, raised per upward contact point.
    /// </summary>
    int counter;
    /// <summary>
    /// Steps since the current jump started; the held-jump cosine uses it.
    /// </summary>
    int jumpboost;

    /// <summary>
    /// Gates player input in FixedUpdate. It is false in transformed mode, during some dialogue
    /// steps and after any death handler.
    /// </summary>
    public bool inputallowed;
    /// <summary>
    /// Set for 0.03 s after a wall jump to stop the wall re-arming it.
    /// </summary>
    bool nope;
    bool animated;
    public bool rightface;
    float jumptime;
    /// <summary>
    /// Weapon-4 double jump stage: 0 after landing, 1 after leaving a surface, 2 once A is released
    /// in the air, 3 after the second jump.
    /// </summary>
    int doublejump;
	int animatedcounter;
	bool saiyanallowedtomove;

    public GameObject ghost;

    int ghostcount;
	 
    /// <summary>
    /// Per-physics-step driver. It spawns after-images, regenerates ammo, places the muzzle, shows
    /// HP and advances dialogue. It then runs either the transform animation or normal animation,
    /// input, movement, velocity clamps, the held-jump boost and the transform trigger.
    /// </summary>
    void FixedUpdate()
    {
        Vector2 velo = rigidbody2D.velocity;
        // Only rightward speed counts, so running left on the ground leaves no trail.
        if(velo.x > 1 || !grounded)
        {
            // A ghost appears on every ninth qualifying step.
            ghostcount++;
            if(ghostcount > 8)
            {

                spawnghost();
                ghostcount = 0;
            }
        }



        // Weapon 0 always regains 0.02 per step, so from empty it refills 30 in 1500 steps, 30 s
        // at Unity's default 0.02 s step.
        if (ammo[0] < maxammo[0])
            ammo[0] +=0.02f;
        else
        {
            ammo[0] = maxammo[0];
        }

		// Other weapons recharge only while weapon 0 is selected, each by (0.02/30)*max per step,
		// so every weapon also refills from empty in 1500 steps. Weapon 2, for example, gains
		// 0.00667 of its 10 per step.
		if (guntype == 0) {
						for (int a = 1; a<ammo.Length; a++) {
			if (ammo [a] < maxammo [a])
				ammo [a] += (0.02f / 30) * maxammo[a];
			else {
				ammo [a] = maxammo [a];
			}
				}
			BarResize.Ammo.Setvalue (ammo [0], maxammo[0]);
				}

        if (grounded)
        {
            // The muzzle sits lower on the ground and higher in the air, matching the different
            // sprites.
            ActionPoint.transform.localPosition = new Vector3(0.9593162f, -0.2791768f, 0);
        }
        else
        {
            ActionPoint.transform.localPosition = new Vector3(1.116212f, 0.2780783f, 0);
        }

		

        j1.GetComponent<GUIText>().text = "HP: " + hp;

		
        textstuff();

		// In transformed mode this branch replaces everything below it, so the normal animation,
		// input, clamps and jump boost do not run. While animated it shows the transform sprite
		// for the facing side and counts 20 steps.
		if (superinputallowed && !inputallowed) {
						if (animated) {
								animatedcounter++;
								if (animatedcounter >= 20) {
				
										animated = false;
								}

								if (!deadsies) {
				
										float factor = Input.GetAxis ("Horizontal");
										if (factor > 0)
												rightface = true;
										else if (factor < 0)
												rightface = false;
								}

								if (rightface) {
										super.GetComponent<SpriteRenderer> ().sprite = saiyantransformright;
								} else {
				
										super.GetComponent<SpriteRenderer> ().sprite = saiyantransformleft;
								}
						}
				}else if (rigidbody2D != null)
        {
            // After death the walking frames keep cycling, one frame every 3 steps.
            if (deadsies) 
            {


				walkcounter++;
				if(walkcounter >= 3)
                {
					
					if(currentframe >= 4)
					{
						currentframe = 0;
					}
					
					if(rightface)
					{
						GetComponent<SpriteRenderer> ().sprite = walking[currentframe];
					}else{
						GetComponent<SpriteRenderer> ().sprite = walking[currentframe];
					}
					
					currentframe++;
					walkcounter = 0;
					
				}
		}
            else if (grounded)
            {

				
				walkcounter++;

				float maxcount = 10;
				float factor = 0.5f;

				// Steps per frame shrink as rightward speed grows: 10 when still, 3 at x velocity
				// 14, and 17 at -14, so running left animates more slowly.
				float finalcost = maxcount - factor * rigidbody2D.velocity.x;
				if(walkcounter >= finalcost  )
                {

					if(currentframe >= 4)
					{
						currentframe = 0;
					}

					if(rightface)
					{
						GetComponent<SpriteRenderer> ().sprite = walking[currentframe];
					}else{
						GetComponent<SpriteRenderer> ().sprite = walking[currentframe];
					}

					currentframe++;
					walkcounter = 0;

				}
				
			}



			if(inputallowed)
			{






				if (Input.GetAxisRaw("B") == 1) {

					if (!bdown){
						bdown = true;
						// && binds tighter than ||, so this reads as at least 1 ammo, or weapon 3
						// with more than 0.005.
						if(ammo[guntype] >= 1 || guntype == 3 && ammo[guntype] > 0.005f){
							StartCoroutine(Fire());
						}

					}
					// While B is held a charge drains 0.0115 per step and releases by itself near
					// empty; 5 ammo lasts about 435 steps.
					if(charging)
					{
						ammo[guntype] -= 0.0115f;
						if(ammo[guntype] <= 0.005f)
						{
							foreach (Transform child in ActionPoint.transform) 
							{ 
								child.GetComponent<Megablast>().Fire (rightface);
							}
							charging = false;
							audio.Stop();
							audio.PlayOneShot(boom);
						}
						BarResize.Ammo.Setvalue (ammo [guntype], maxammo[guntype]);
					}
					}else if(bdown)
					{
				bdown = false;
						if(charging)
						{
							foreach (Transform child in ActionPoint.transform) 
							{ 
								child.GetComponent<Megablast>().Fire (rightface);
							}
							charging = false;
							audio.Stop();
							audio.PlayOneShot(boom);
						}
					}

				if (Input.GetAxisRaw("A") == 1 && grounded)
                {


                    StartCoroutine(Jumpnowplz());
                    
                }

				// Wall jump: pushes away from the wall by 1.8 times the base jump on x, added to
				// the current velocity, and 1.9 times upward. With base 30 that is +54 or -54 on x
				// and 57 on y.
				if(guntype == 1 && Input.GetAxisRaw("A") == 1 && walljumpready != 0)
				{
					nope = true;					
					float factor;
					if(walljumpready > 0)
					{
						factor = 1;
					}else{
						factor = -1;
					}
					walljumpready = 0;
					
					jumpboost = 0;
					timeofjump = Time.time;
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x + 1.8f*basejumpstrength*factor, basejumpstrength*1.9f);
					StartCoroutine(Nope());
					if(rightface)
					{
						setjump();
					}else{
						setjump();
					}
				}

				// Releasing A in the air ends the held-jump boost for this jump.
				if(!grounded && !jumpreleased && Input.GetAxisRaw("A") != 1)
				{
					jumpreleased = true;
				}

				

				float Movehoriz = Input.GetAxis("Horizontal");

                if (!deadsies)
                {
                    if (Movehoriz > 0)
                        rightface = true;
                    else if (Movehoriz < 0)
                        rightface = false;
                }

				// && binds tighter than ||. This line also rewrites x velocity on the same step as
				// a wall jump whenever the direction is allowed.
				if(forbiddendirection == 0 || forbiddendirection == 1 && Movehoriz > 0 || forbiddendirection == -1 && Movehoriz < 0){

				float posfactor = 1;
				if(guntype == 3)
				{
					posfactor = 1.5f;
				}


                // Full right input gives 14, or 21 with weapon 3's 1.5 factor.
                rigidbody2D.velocity = new Vector3(speedmod*Movehoriz*(14)*posfactor, rigidbody2D.velocity.y);
				

				}
			}



				// Weapon 4's double jump runs outside the inputallowed check, so it still reads A
				// when other input is blocked.
				if(guntype == 4)
				{
					if(doublejump == 1 && Input.GetAxisRaw("A") != 1)
					{
						doublejump = 2;
					}
					
					if (Input.GetAxisRaw("A") == 1 )
					{
						if(grounded || doublejump == 2)
						{
							jumpboost = 0;
							timeofjump = Time.time;
							rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, basejumpstrength);
							if(doublejump == 2)
							{
								doublejump = 3;
								// The second jump replaces the first with 2.5 times the base, 75
								// at base 30.
								rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, basejumpstrength*2.5f);
							}
							grounded = false;
						}
					}
				}
				if (rigidbody2D.velocity.x > terminalvelocityx)
				{
					rigidbody2D.velocity = new Vector2 (terminalvelocityx, rigidbody2D.velocity.y);
				}
				if (rigidbody2D.velocity.x < -terminalvelocityx)
				{
					rigidbody2D.velocity = new Vector2 (-terminalvelocityx, rigidbody2D.velocity.y);
				}
				//VERTICAL TERMINAL VELOCITY
				if (rigidbody2D.velocity.y > terminalvelocityy)
				{
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, terminalvelocityy);
				}
				if (rigidbody2D.velocity.y < -terminalvelocityy)
				{
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, -terminalvelocityy);
				}

				if(rigidbody2D.velocity.y < 0)
				{
					apexreached = true;
				}

				if(!grounded && !jumpreleased && !apexreached)
				{



					
					float factor = 1;
					if(guntype == 2)
					{
						factor = 1.5f;
					}

					// The boost follows cos(6n/(15π)), which turns negative at n = 13, so up to 13
					// steps add velocity. The first step adds 9.9 with jumpstrength 6.6, or 14.85
					// with weapon 2's 1.5 factor.
					float finaljump = (jumpstrength*1.5f*factor)*Mathf.Cos(6*(jumpboost/(15*Mathf.PI)));
					jumpboost ++;
					if(finaljump < 0)
					{
						apexreached = true;
					}else{
					rigidbody2D.velocity += new Vector2(0,finaljump);
					}

				}
				
				
				
				// In the air past the apex with superinputallowed set, the character transforms.
				// It takes the SaiyanSet stats, blocks input, lights the emitters, gets a +10
				// upward nudge, shows the super sprite and starts the transform animation. From
				// the next step the transformed branch above takes over.
				if (superinputallowed)
				{
					if(apexreached && !grounded)
					{
						SaiyanSet();
						inputallowed = false;
						light1.GetComponent<ParticleSystem>().enableEmission = true;
						light2.GetComponent<ParticleSystem>().enableEmission = true;

						rigidbody2D.velocity += new Vector2(0, 10);

						super.renderer.enabled = true;
				StartCoroutine(flash());
					}
				}
        }

    }

}
