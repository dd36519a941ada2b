/*
 * Handles typed text shown through the legacy GUIText, first for a name and then, once
 * AllowMsgEntry is called, for a message. Each frame Update reads Input.inputString into the Temp
 * builder, paces Backspace with two coroutines and commits on Return, which calls Go on the
 * scene's fade object. Entering selects the mode: 0 ignores input, 1 edits the name, and any other
 * positive value edits the message.
 */
using UnityEngine;
using System.Collections;

public class EnterName : MonoBehaviour
{

    const int MaxNameLength = 10;
    const int MaxMsgLength = 40;
    System.Text.StringBuilder Temp;
    /// <summary>
    /// Cleared after each deletion and set again by a coroutine, which paces held Backspace.
    /// </summary>
    bool backspacepossible;
    /// <summary>
    /// False while Temp still holds the untouched "___" placeholder; the first typed character then
    /// removes those three characters before it is appended.
    /// </summary>
    bool initialpress;
    int Entering;
    string PlayerName;
    string PlayerMessage;
    void Start()
    {
        Entering = 1;
        AllowNameEntry();
    }
    IEnumerator BackspaceConstantHold()
    {
        yield return new WaitForSeconds(.05f);
        backspacepossible = true;
    }

    IEnumerator BackspaceInitialHold()
    {
        yield return new WaitForSeconds(.15f);
        backspacepossible = true;
    }

    void AllowNameEntry()
    {
        initialpress = true;
        backspacepossible = true;
        Temp = new System.Text.StringBuilder();
        // Starts from the last saved name. With none saved it shows the placeholder and leaves
        // initialpress false, so typing replaces it.
        string lastname = PlayerPrefs.GetString("lastname", "___");
        Temp.Append(lastname);
        backspacepossible = true;
        if (lastname == "___")
        {
            initialpress = false;
        }
        this.guiText.text = lastname;
        Entering = 1;
    }

    /// <summary>
    /// Switches to message mode, always starting from the placeholder rather than a saved value,
    /// with a 40-character limit.
    /// </summary>
    public void AllowMsgEntry()
    {
        initialpress = false;
        backspacepossible = true;
        Temp = new System.Text.StringBuilder();
        string lastname = "___";
        Temp.Append(lastname);
        backspacepossible = true;
        if (lastname == "___")
        {
            initialpress = false;
        }
        this.guiText.text = lastname;
        Entering = 2;
    }
    void Update()
    {

        if (Entering > 0)
        {
            if (Entering == 1)
            {
                // The limit is checked against the text displayed at the end of the previous
                // frame, before this frame's characters are appended.
                if (this.guiText.text.Length < MaxNameLength)
                {
                    foreach (char input in Input.inputString)
                    {
                        if (char.IsLetterOrDigit(input) || input == '_' || input == ' ')
                        {
                            if (!initialpress)
                            {
                                initialpress = true;
                                Temp.Remove(0, 3);
                            }
                            Temp.Append(input);
                        }
                    }
                }

                if (backspacepossible)
                {
                    if (Temp.Length > 0)
                    {
                        // A fresh press deletes one character and then waits 0.15 s; while the key
                        // stays down, each later deletion waits 0.05 s, subject to frame timing.
                        if (Input.GetKeyDown(KeyCode.Backspace))
                        {
                            // Backspace also ends the placeholder state, so its underscores are
                            // then deleted one at a time instead of being replaced.
                            if (!initialpress)
                            {
                                initialpress = true;
                            }
                            backspacepossible = false;
                            StartCoroutine(BackspaceInitialHold());
                            Temp.Remove(Temp.Length - 1, 1);
                        }
                        else if (Input.GetKey(KeyCode.Backspace))
                        {
                            backspacepossible = false;
                            StartCoroutine(BackspaceConstantHold());
                            Temp.Remove(Temp.Length - 1, 1);
                        }
                    }
                }
                if (Temp.Length > 0)
                {
                    // Return is accepted when Temp is non-empty and either editing has begun or
                    // the text is anything other than a single underscore.
                    if (initialpress || Temp.ToString() != "_")
                    {
                        if (Input.GetKeyDown(KeyCode.Return))
                        {
                            Entering = 0;
                            PlayerName = Temp.ToString();
                            // Stores the name under "lastname" so that AllowNameEntry offers it
                            // next time.
                            PlayerPrefs.SetString("lastname", PlayerName);
                            PlayerPrefs.Save();
                            (FindObjectOfType(typeof(fade)) as fade).Go();
                        }
                    }
                }
                this.guiText.text = Temp.ToString();
            }
            else
            {
                if (this.guiText.text.Length < MaxMsgLength)
                {

                    foreach (char input in Input.inputString)
                    {
                        if (char.IsLetterOrDigit(input) || input == '_' || input == ' ')
                        {
                            if (!initialpress)
                            {
                                initialpress = true;
                                Temp.Remove(0, 3);
                            }
                            Temp.Append(input);
                        }
                    }
                }

                if (backspacepossible)
                {
                    if (Temp.Length > 0)
                    {
                        if (Input.GetKeyDown(KeyCode.Backspace))
                        {
                            if (!initialpress)
                            {
                                initialpress = true;
                            }
                            backspacepossible = false;
                            StartCoroutine(BackspaceInitialHold());
                            Temp.Remove(Temp.Length - 1, 1);
                        }
                        else if (Input.GetKey(KeyCode.Backspace))
                        {
                            backspacepossible = false;
                            StartCoroutine(BackspaceConstantHold());
                            Temp.Remove(Temp.Length - 1, 1);
                        }
                    }
                }
                if (Temp.Length > 0)
                {
                    // The message can be committed only once the displayed text differs from the
                    // placeholder, and it is kept in PlayerMessage without being saved.
                    if (this.guiText.text != "___")
                    {
                        if (Input.GetKeyDown(KeyCode.Return))
                        {
                            print("working");
                            Entering = 0;
                            PlayerMessage = Temp.ToString();
                            (FindObjectOfType(typeof(fade)) as fade).Go();
                        }
                    }
                }
                this.guiText.text = Temp.ToString();
            }

        }
    }
}
