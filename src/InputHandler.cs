/*
 * Drives one player's controls. It first runs a four-second countdown with sprites and sound.
 * Then, while the end screen is hidden, it reads buttons whose names end in playerID and passes
 * blocks and punches to the PlayerManager on the same object. Blocks use a press-order list so
 * that the newest held block button wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputHandler : MonoBehaviour {

    public GameObject EndGameUI;

    public UnityEngine.UI.Image CountDownImage;
    public int playerID = 1;

    /// <summary>
    /// Holds block button names in the order they were pressed; the last entry is the block
    /// currently honoured.
    /// </summary>
    List<string> LastBlockPressed = new List<string>();

    private bool countdown = true;

    public Sprite[] countdownsprites = new Sprite[4];

    float startCountDownTime;

    AudioSource audioSource;
    public AudioClip countDownClip;
    // Use this for initialization
    void Start () {
        countdown = true;
        startCountDownTime = Time.time;
        CountDownImage.sprite = countdownsprites[0];

        audioSource = GetComponent<AudioSource>();
    }
    
    // Update is called once per frame
    void Update () {

        if (countdown)
        {
            //Play the count down sound
            if (!audioSource.isPlaying)
            {
                // Restarts the countdown clip whenever it is not playing, until the countdown
                // ends.
                audioSource.clip = countDownClip;
                audioSource.Play();
            }

            // Sprites advance once per second: index 0 at the start, 1 at one second, 2 at two and
            // 3 at three. At four seconds the image hides and input opens.
            if (Time.time >= startCountDownTime + 1)
            {
                CountDownImage.sprite = countdownsprites[1];
            }
            if (Time.time >= startCountDownTime + 2)
            {
                CountDownImage.sprite = countdownsprites[2];
            }
            if (Time.time >= startCountDownTime + 3)
            {
                CountDownImage.sprite = countdownsprites[3];
            }
            if (Time.time >= startCountDownTime + 4)
            {
                CountDownImage.enabled = false;
                countdown = false;
            }
            
        }
        // No input is read during the countdown or while the end screen is showing.
        if (EndGameUI.activeSelf == false && countdown == false)
        {
            //if player presses a block button, add to the last pressed list
            if (Input.GetButtonDown("HighBlock" + playerID))
            {
                LastBlockPressed.Add("HighBlock" + playerID);
            }
            if (Input.GetButtonDown("LowBlock" + playerID))
            {
                LastBlockPressed.Add("LowBlock" + playerID);
            }

            

            // Example: hold high, then press low, and the list is [High, Low], so low blocks.
            // Releasing low removes it, and high, still held, takes over on the next frame.
            if(Input.GetButton("HighBlock" + playerID) && LastBlockPressed.Count > 0 && LastBlockPressed[LastBlockPressed.Count - 1] == "HighBlock" + playerID)
            {
                gameObject.GetComponent<PlayerManager>().HighBlock();
                Debug.Log("H Block" + playerID);
            }
            else if(Input.GetButton("LowBlock" + playerID) && LastBlockPressed.Count > 0 && LastBlockPressed[LastBlockPressed.Count - 1] == "LowBlock" + playerID)
            {
                gameObject.GetComponent<PlayerManager>().LowBlock();
                Debug.Log("L Block" + playerID);
            }
            
            // place holder that shows which punches are taking place for testing
            if (Input.GetButtonDown("HighPunch" + playerID))
            {
                // This runs once per press, because GetButtonDown is true only on the press frame.
                // The else-if makes high win if both punch buttons go down together.
                gameObject.GetComponent<PlayerManager>().StartHighPunch();
                Debug.Log("H Punch" + playerID);
            }
            else if (Input.GetButtonDown("LowPunch" + playerID))
            {
                gameObject.GetComponent<PlayerManager>().StartLowPunch();
                Debug.Log("L Punch" + playerID);
            }
            
            //if they release a block button, remove it from the list and set the current last block to be the most recent block pressed
            if (Input.GetButtonUp("HighBlock" + playerID))
            {
                GetComponent<Animator>().SetBool("BlockingHigh", false);
                // Remove drops only the first matching entry, so the order of the remaining
                // entries is kept.
                LastBlockPressed.Remove("HighBlock" + playerID);


            }
            if (Input.GetButtonUp("LowBlock" + playerID))
            {
                GetComponent<Animator>().SetBool("BlockingLow", false);
                LastBlockPressed.Remove("LowBlock" + playerID);


            }


        }
    }
}
