/*
 * Plays a companion's dialogue as a state machine keyed on the integer textsequence, shown through
 * this object's TextMesh and sprite changes on Fairy.fairy. Other code starts a chain by calling
 * Activate with a state number, and FixedUpdate checks that number on every physics step. When a
 * branch matches, it picks a sprite set on Fairy.fairy, moves textsequence to a value no branch
 * matches, and starts TypeText. TypeText reveals the line letter by letter, pauses, then bumps
 * textsequence again so it lands on the next line's state. Most chains end at a state that only
 * hides the text and leaves textsequence idle until Activate is called again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on an object that has an AudioSource, a TextMesh and a Renderer; TypeText and FixedUpdate
/// call GetComponent and renderer with no null checks, so a missing component throws at the first
/// line shown.
/// </summary>
public class Fairytext : MonoBehaviour {

    /// <summary>
    /// Unity calls Start before the first FixedUpdate, so the static instance and the idle state
    /// are both in place before any branch is tested.
    /// </summary>
    void Start() {
        // Other scripts can only reach this object through fairy after Start has run; until then
        // the static field holds null.
        fairy = this;
        // -1 matches no branch, so the object stays silent until Activate is called. A call to
        // Activate made before Start runs is overwritten here.
        textsequence = -1;
    }

    /// <summary>
    /// Current dialogue state. Trigger values are the ones tested in FixedUpdate. Each trigger
    /// passes through a value that matches no branch while its line types out, so one line plays at
    /// a time. For example, 0 becomes 1 when its line starts, then TypeText moves it to 2, which is
    /// the next trigger.
    /// </summary>
    public int textsequence;

    /// <summary>
    /// Static handle that other scripts use to call Activate; it is assigned only in Start.
    /// </summary>
    public static Fairytext fairy;

    /// <summary>
    /// Only stores the id. The branch for that id runs on the next FixedUpdate. This does not stop
    /// a TypeText that is already running, and that coroutine's final increment is still added to
    /// whatever id was set here.
    /// </summary>
    public void Activate(int id) {
        textsequence = id;
    }

    /// <summary>
    /// Coroutine that works as a typewriter and is also the step that advances the state machine,
    /// because its last statement moves textsequence forward by one. A null string throws at
    /// ToCharArray. An empty string skips the loop and only waits 1.5 seconds.
    /// </summary>
    public IEnumerator TypeText (string Chosenstring) {
        // The float overload of Random.Range gives a pitch between 0.8 and 1.2, so the sound
        // varies each time a line starts.
        GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        GetComponent<AudioSource>().Play();
        // Clears the text first so the new line does not append to the previous one.
        GetComponent<TextMesh>().text = string.Empty;
        int count = 0;
        // Appends one character per step, so a line of n characters takes about n × 0.03 seconds
        // to appear. "Claire!" is 7 characters and takes about 0.21 seconds.
        foreach (char letter in Chosenstring.ToCharArray()) {
            count += 1;
            GetComponent<TextMesh>().text += letter;
            // WaitForSeconds uses scaled time, so the typing speed follows Time.timeScale.
            yield return new WaitForSeconds(0.03f);
        }
        // Holds the finished line on screen before the next state. Lines made only of spaces use
        // this delay as a timed pause while a sprite set stays shown.
        yield return new WaitForSeconds(1.5f);
        // Adds to the current value instead of setting a fixed one. Normally this turns the odd
        // value set in FixedUpdate into the next even trigger, for example 1 into 2. If Activate
        // changed the state during the wait, it shifts that new state by one instead.
        textsequence += 1;
    }

    /// <summary>
    /// Runs on Unity's physics step. The negative states from -100 to -78 are separate if
    /// statements, and -78 starts the else-if chain for the other states. Every branch moves
    /// textsequence to a value that no check after it matches, so at most one branch does its work
    /// per call.
    /// </summary>
    void FixedUpdate () {
        // -100: it's just a room! let's move
        if (textsequence == -100) {
            // The chain from -100 to -92 runs without further calls. -100 shows its line and
            // becomes -99; TypeText moves it to -98, then -96 and -94 follow the same way, and -92
            // ends the chain.
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "But.. Claire! Come on!" };
            // Every texts array in this file has at least one entry, and the int overload of
            // Random.Range excludes its upper bound, so the index is always valid. With a single
            // entry the index is always 0.
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            // Shows the text, which the hide-only states turn off.
            renderer.enabled = true;
        }

        // -98: you have to survive
        if (textsequence == -98) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "You have to survive." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -96: you know that
        if (textsequence == -96) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "You know that." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -94: pressure
        if (textsequence == -94) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            // Three spaces type out invisibly. Together with the hold time, this acts as a silent
            // pause of about 1.6 seconds while the alert sprite set is shown.
            string[] texts = new string[] { "   " };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -92: please leave
        if (textsequence == -92) {
            // Passes control to RudeBear.Bear with its own state value, -96. This branch starts no
            // coroutine, so textsequence stops at -91 and this object stays hidden until Activate
            // is called again.
            RudeBear.Bear.Activate(-96);
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // -90: there are plenty of things
        if (textsequence == -90) {
            // Start of a second chain from -90 to -78 that runs through -88, -86, -84, -82 and -80
            // without further calls. It is entered only through Activate(-90).
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Claire, there are plenty of things to live for!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -88: like?
        if (textsequence == -88) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Like.." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -86: um
        if (textsequence == -86) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "   " };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -84: like
        if (textsequence == -84) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Like.." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -82: huh
        if (textsequence == -82) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "   " };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -80: alright ill leave
        if (textsequence == -80) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            // When this line's TypeText ends, textsequence reaches -78, so the next branch follows
            // directly.
            string[] texts = new string[] { "..." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        // -78: SCREEN DEATH
        if (textsequence == -78) {
            // Switches Fairy.fairy to its dead sprite set and also assigns that set's first sprite
            // directly, so the change is visible at once and not only when the set is next read.
            Fairy.fairy.chosen = Fairy.fairy.dead;
            Fairy.fairy.GetComponent<SpriteRenderer>().sprite = Fairy.fairy.dead[0];
            textsequence += 1;
            // Blank line used only for its pause. When TypeText finishes, the state becomes -76,
            // which matches nothing, so this is the last state of the chain.
            string[] texts = new string[] { "   " };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
            // The next lines change Fairy.fairy itself: they set its start flag, turn on its
            // polygon collider and add a Rigidbody2D. After that, the physics engine moves it
            // under gravity.
            Fairy.fairy.start = true;
            Fairy.fairy.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
            // AddComponent must come before the rigidbody2D accessor is used, because that
            // accessor returns the body attached to the object, which here is the one just added.
            Fairy.fairy.gameObject.AddComponent<Rigidbody2D>();
            Fairy.fairy.rigidbody2D.AddTorque(0.1f);
            // Gravity scale 2 makes it fall twice as fast as the project's default 2D gravity, and
            // the small torque starts it spinning.
            Fairy.fairy.rigidbody2D.gravityScale = 2f;
            // Passes the state machine on to RudeBear.Bear with state -200 in the same step.
            RudeBear.Bear.Activate(-200);
        }
        
        // -10: come on claire
        else if (textsequence == -10) {
            // -10 runs into -8, which ends the chain by hiding the text at -7.
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "Come on Claire, we've been here for hours." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // -8: claire please
        else if (textsequence == -8) {
            // Reset state: returns Fairy.fairy to its normal sprite set, hides the text and leaves
            // the state at -7. No coroutine runs, so nothing moves it forward until Activate is
            // called.
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // -4: press wasd
        else if (textsequence == -4) {
            // A single line. It finishes at -2, which matches nothing, and the text stays visible
            // with the alert sprite set until another state changes it.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Press up or W to go through doors." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 0: we're in for it this time
        else if (textsequence == 0) {
            // Runs from 0 through 16 to the reset at 18 with no outside calls: each line adds 1
            // here and 1 in TypeText, which is 2 per step.
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "We're really in for it this time." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 2: eighty percent
        else if (textsequence == 2) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Estimated 80% chance of doom." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 4: e = done for
        else if (textsequence == 4) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            string[] texts = new string[] { "We are, colloquially, rather done for." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 6: ill-omened
        else if (textsequence == 6) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Ill-omened." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 8: bedeviled
        else if (textsequence == 8) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Bedeviled." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 10: predestined
        else if (textsequence == 10) {
            // States 10, 12 and 14 leave chosen unchanged, so the load sprite set from state 8
            // stays in place through all three lines.
            textsequence += 1;
            string[] texts = new string[] { "Foreordained." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 12: irreversible
        else if (textsequence == 12) {
            textsequence += 1;
            string[] texts = new string[] { "Beyond recall." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 14: reluctantly subjected
        else if (textsequence == 14) {
            textsequence += 1;
            string[] texts = new string[] { "Reprobated." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 16: it's pretty impressive
        else if (textsequence == 16) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            // The embedded \n splits the TextMesh into two lines; the characters are typed one at
            // a time like any others.
            string[] texts = new string[] { "It's pretty impressive how many words there\nare to describe how screwed we are." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 18: reset
        else if (textsequence == 18) {
            // Ends the 0 chain at 19 and hides the text. The next chain starts only when
            // Activate(20) is called.
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 20: arbitrarily
        else if (textsequence == 20) {
            // Chains of the same form start at 20 and 30 and end at the reset states 28 and 38.
            // Each one is entered only through Activate.
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "Why did you arbitrarily choose that door?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 22: you assumed major
        else if (textsequence == 22) {
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            string[] texts = new string[] { "You assumed a major tone and\na green light meant 'good?'" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 24: that was just
        else if (textsequence == 24) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "But that was just a pattern of\nfrequencies, and a specific hue." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 26: neither
        else if (textsequence == 26) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Neither of those are reasons\nto choose a door." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 28: reset
        else if (textsequence == 28) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 30: arbitrarily 2
        else if (textsequence == 30) {
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "Why did you arbitrarily choose that door?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 32: you assumed minor
        else if (textsequence == 32) {
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            string[] texts = new string[] { "You assumed a minor tone and\na red wall were a trick?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 34: that was just
        else if (textsequence == 34) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "But that was just a pattern of\nfrequencies, and a specific hue." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 36: unmerited vanity
        else if (textsequence == 36) {
            Fairy.fairy.chosen = Fairy.fairy.angry;
            textsequence += 1;
            string[] texts = new string[] { "And besides, are you that vain that you assume\ninanimate objects are plotting against you?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 38: reset 
        else if (textsequence == 38) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 40: so you tried
        else if (textsequence == 40) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "So, you tried both doors." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 42: you assumed that one door is right
        else if (textsequence == 42) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "You assumed that one door is right and one door is wrong." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 44: press tab
        else if (textsequence == 44) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            string[] texts = new string[] { "Press tab, and I'll show you the world objectively." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 47: we did it
        else if (textsequence == 47) {
            // From 47 onward the triggers are odd and the idle values even. Starting at 47, this
            // branch's +1 and TypeText's +1 lead to 49, then to 51 and 53.
            if (PlayerPrefs.GetInt("2", 0) == 1) {
                // Skips straight to 55 when PlayerPrefs key "2" holds 1. Nothing is shown in this
                // call, and because the branches form an else-if chain, 55 is handled on the next
                // physics step. When the key is missing, the default 0 takes the other path.
                textsequence = 55;
            } else {
                // Plays 47, 49 and 51, then resets at 53, leaving the state idle at 54.
                Fairy.fairy.chosen = Fairy.fairy.alert;
                textsequence += 1;
                string[] texts = new string[] { "Hey, we did it!" };
                StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
                renderer.enabled = true;
            }
        }

        // 49: see, you are imperfect 2
        else if (textsequence == 49) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "See, you can't let all that flesh get to you." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 51: just forget everything you know
        else if (textsequence == 51) {
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            string[] texts = new string[] { "Just forget everything you think you know." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 53: reset
        else if (textsequence == 53) {
            // Reset state that ends the 47 chain at 54. Because state 55 is reached either from
            // the PlayerPrefs skip above or through Activate, the 55 to 59 lines do not follow
            // this chain automatically.
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 55: remember to press tab
        else if (textsequence == 55) {
            // Plays 55 and 57, then resets at 59 and goes idle at 60.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "No, remember to press tab to use me!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 57: I can show you the truth
        else if (textsequence == 57) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "I can show you the truth." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 59: reset
        else if (textsequence == 59) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // room has stuff in it
        else if (textsequence == 61) {
            // When PlayerPrefs key "3" is missing or 0, this plays the 61 to 67 chain. Any other
            // value jumps to 69 without showing anything, and the 69 chain then plays on the next
            // physics step.
            if (PlayerPrefs.GetInt("3", 0) == 0) {
                Fairy.fairy.chosen = Fairy.fairy.alert;
                textsequence += 1;
                string[] texts = new string[] { "There's some dihydrogen monoxide down there." };
                StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
                renderer.enabled = true;
            }
            else {
                textsequence = 69;
            }
        }

        // 63: H2O
        else if (textsequence == 63) {
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "Is that bad for you?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 65: you must
        else if (textsequence == 65) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Come on, let's get going." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 67: reset
        else if (textsequence == 67) {
            // Ends the 61 chain at 68. Because of the jump set in the 61 branch, state 69 can also
            // be reached without playing these lines.
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 69: condition
        else if (textsequence == 69) {
            // Plays 69, 71 and 73, then resets at 75 and stops at 76.
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "Why didn't you satisfy the condition?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 71: satisfy the condition 2
        else if (textsequence == 71) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            // The leading space after \n is part of the string, so the second displayed line
            // starts indented.
            string[] texts = new string[] { "Did you think a descending bar was\n indicative of your physical health?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 73: you're imperfect 3
        else if (textsequence == 73) {
            Fairy.fairy.chosen = Fairy.fairy.angry;
            textsequence += 1;
            string[] texts = new string[] { "I told you to stop thinking with your flesh." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 75: reset
        else if (textsequence == 75) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 77: you can move around
        else if (textsequence == 77) {
            // Chains of the same form start at 77, 83, 89, 97, 103 and 111. They end at the resets
            // 81, 87, 95, 101, 109 and 115, each leaving an even idle value, and each must be
            // started through Activate.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "By the way, you can still move\naround when you're using me." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 79: there's something strange about this room (permafix 1)
        else if (textsequence == 79) {
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            string[] texts = new string[] {"There's something strange about this room."  };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 81: reset
        else if (textsequence == 81) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 83: weird tiling (permafix 2)
        else if (textsequence == 83) {
            // Plays 83 and 85, then resets at 87 and goes idle at 88.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Hey, look. We're going left this time!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 85: it's bad (permafix 3)
        else if (textsequence == 85) {
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { ".. It's quite disconcerting." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 87: reset (permafix 4)
        else if (textsequence == 87) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 89: break it down
        else if (textsequence == 89) {
            // Plays 89, 91 and 93, then resets at 95, leaving 96.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Here, this room has two sections." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 91: reduce
        else if (textsequence == 91) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "I'll disassemble it into parts for you." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 93: release the latch
        else if (textsequence == 93) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Activate the latch and we can leave." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 95: reset
        else if (textsequence == 95) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 97: there's a switch over there
        else if (textsequence == 97) {
            // Plays 97 and 99, then resets at 101, leaving 102.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "There's a switch over there!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 99: use it like a door
        else if (textsequence == 99) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Activate it in the same way you'd go through a door!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 101: reset
        else if (textsequence == 101) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 103: variables
        else if (textsequence == 103) {
            // Plays 103, 105 and 107, then resets at 109, leaving 110.
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Wow, too many variables here!\nI'll parse them into one string." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 105: parsing 2
        else if (textsequence == 105) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "I'll just.. put this here.. and this here." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 107: parsing 3
        else if (textsequence == 107) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "That'll do!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 109: reset
        else if (textsequence == 109) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 111: this is bad
        else if (textsequence == 111) {
            // Plays 111 and 113, then resets at 115, leaving 116.
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "This is bad!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 113: satellite blocks screen
        else if (textsequence == 113) {
            Fairy.fairy.chosen = Fairy.fairy.angry;
            textsequence += 1;
            string[] texts = new string[] { "Satellites interfere with my screen!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 115: reset
        else if (textsequence == 115) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 117: glitch sounds
        else if (textsequence == 117) {
            // Unlike the other states, this one picks one of 14 lines at random, each with the
            // same chance, each time state 117 is entered. Random.Range(0, 14) gives an index from
            // 0 to 13.
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            string[] texts = new string[] { "Zzt pchow tah tah tah k-poot paff!", "B-b-bzzt ka-kaw! Ka-kaw! Ch-ch-ch-ch.. pzzt.", "P-pow p-pow pow pow p-p-pow pow pow\nmuay muay muay muay kick to face.", "Zzztttt. Printer jam. Bzzzt. Ping.", "Boop boop beep boop boop boop boop boop beep beep beep boop.", "Welcome to AOL.\nYou have email.", "403. 404. 405. 406.", "Exception: An array of length '3' is expected.", "Failed to parse.", "I-Izzzt, tch-tch. Bzzzzzzt.", "S-series of\nTubes.", "Nzzzzzzt. Bzzt. Kaput.", "F..zzt. Magnets. H..zzt.. work?", "L.. Leap Day William, Leap.. Dzzt."};
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 119: reset
        else if (textsequence == 119) {
            // This reset hides the text but leaves the glitch sprite set in place instead of
            // switching back to normal; the state stops at 120.
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 121: more satellites
        else if (textsequence == 121) {
            // Plays 121 and 123, then resets at 125, leaving 126.
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "More satellites! You'll have to plan ahead!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 123: plan ahead
        else if (textsequence == 123) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Remember to think about all the conditions!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 125: reset
        else if (textsequence == 125) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 127: free room
        else if (textsequence == 127) {
            // Plays one line at 127, then resets at 129, leaving 130.
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Ah, so much free space!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 129: reset
        else if (textsequence == 129) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 131: systems operational
        else if (textsequence == 131) {
            // Plays 131, 133 and 135, then resets at 137, leaving 138.
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Systems operational!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 133: economic appraisal
        else if (textsequence == 133) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Here, I can do some economic appraisal for you." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 135: subjectivism
        else if (textsequence == 135) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "Just give me something and\nI'll tell you what it's worth." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 137: reset
        else if (textsequence == 137) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 139: coin was there
        else if (textsequence == 139) {
            // Plays 139 and 141, then resets at 143, leaving 144.
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Wow, there's something of great value in here!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 141: collect coin
        else if (textsequence == 141) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Let's get it!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 143: reset
        else if (textsequence == 143) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 145: fairy has a coin
        else if (textsequence == 145) {
            // The longest chain: ten lines from 145 to 163 play without any outside call, then the
            // reset at 165 leaves 166. At about 1.5 seconds of hold time per line plus typing, it
            // runs for roughly 16 seconds or more.
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Wow, that coin must be worth a lot!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 147: whose
        else if (textsequence == 147) {
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "I wonder whose it was!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 149: by the way
        else if (textsequence == 149) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            string[] texts = new string[] { "By the way, Claire!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 151: claire!
        else if (textsequence == 151) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "Claire!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 153 C L A I R E
        else if (textsequence == 153) {
            Fairy.fairy.chosen = Fairy.fairy.glitch;
            textsequence += 1;
            // The hyphens are ordinary characters, so each one also takes a 0.03-second typing
            // step.
            string[] texts = new string[] { "C-l-a-i-r-e!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 155: claire
        else if (textsequence == 155) {
            Fairy.fairy.chosen = Fairy.fairy.angry;
            textsequence += 1;
            string[] texts = new string[] { "CLAIRE!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 157: question
        else if (textsequence == 157) {
            Fairy.fairy.chosen = Fairy.fairy.load;
            textsequence += 1;
            string[] texts = new string[] { "..." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        
        // 159: what's a dethkube
        else if (textsequence == 159) {
            Fairy.fairy.chosen = Fairy.fairy.question;
            textsequence += 1;
            string[] texts = new string[] { "What's a DETHKUBE?" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 161: dethkube?
        else if (textsequence == 161) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            string[] texts = new string[] { "Because there's a DETHKUBE in this room." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 163: dethkube
        else if (textsequence == 163) {
            Fairy.fairy.chosen = Fairy.fairy.slide;
            textsequence += 1;
            string[] texts = new string[] { "Just so you know." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 165: reset
        else if (textsequence == 165) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 167: he can switch the system
        else if (textsequence == 167) {
            // Plays 167 through 173, where the last two show the same text with different sprite
            // sets, then resets at 175 and goes idle at 176.
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "HE CAN CHANGE WHERE THE DOORS LEAD." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 169: he can do it over time
        else if (textsequence == 169) {
            Fairy.fairy.chosen = Fairy.fairy.sad;
            textsequence += 1;
            string[] texts = new string[] { "HE'S MAKING MY PARAMETERS VARY WITH TIME." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 171: defeat him
        else if (textsequence == 171) {
            Fairy.fairy.chosen = Fairy.fairy.angry;
            textsequence += 1;
            string[] texts = new string[] { "YOU HAVE TO DEFEAT HIM." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 173: defeat him again
        else if (textsequence == 173) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            textsequence += 1;
            string[] texts = new string[] { "YOU HAVE TO DEFEAT HIM." };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }

        // 175: reset
        else if (textsequence == 175) {
            Fairy.fairy.chosen = Fairy.fairy.normal;
            textsequence += 1;
            renderer.enabled = false;
        }

        // 500: apologies sans
        else if (textsequence == 500) {
            Fairy.fairy.chosen = Fairy.fairy.alert;
            // Sets the state to 499 rather than 501. TypeText then brings it back to 500, so this
            // line repeats with a fresh pitch every time it finishes typing and holding. The loop
            // continues until other code sets textsequence to a different value through Activate
            // or the public field.
            textsequence = 499;
            string[] texts = new string[] { "Shit shit shit shit shit shit shit!" };
            StartCoroutine(TypeText(texts[Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
    }
}
