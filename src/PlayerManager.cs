using UnityEngine;

/// <summary>
/// One fighter. It turns input into animator moves, takes damage from the other fighter's punches
/// and drops clothing as health falls.
/// </summary>
public class PlayerManager : MonoBehaviour {

    //A enum of all possible character states

    public enum Move
    {
        HighBlock,
        HighPunch,
        LowBlock,
        LowPunch,
        Idle,
        LowIdle
    }
    /// <summary>
    /// Punches land only from Idle or LowIdle. Update returns to Idle whenever the animator's Move
    /// is 0.
    /// </summary>
    Move characterState = Move.Idle;


    //Gameobjects for each players pixelated clothing
    public GameObject Head;
    /// <summary>
    /// World position a dropped piece is moved to. These are ints, so only whole units.
    /// </summary>
    [SerializeField]
    int HeadX;
    [SerializeField]
    int HeadY;

    public GameObject Chest;
    [SerializeField]
    int ChestX;
    [SerializeField]
    int ChestY;

    public GameObject Leg;
    [SerializeField]
    int LegX;
    [SerializeField]
    int LegY;

    /// <summary>
    /// Pixelated replacements spawned under the player when the matching piece drops.
    /// </summary>
    public GameObject PixelHead;
    public GameObject PixelLegs;
    public GameObject PixelBody;
    

    //Damage values and other GameObject links
    public PlayerManager OtherPlayer;
    [SerializeField]
    public float Health = 100;
    [SerializeField]
    float BlockedDamage = 2;
    [SerializeField]
    float UnBlockedDamage = 10;

    GameObject HealthUI;
    public AudioClip Hit;
    public AudioClip Block;
    AudioSource audioSource;
    // bool to tell if clothes have been moved around, to stop this happening when the player blocks
    bool GotArm = false;
    /// <summary>
    /// Set and cleared through the Block behaviour. While false, blocking sets the animator flags
    /// but leaves characterState unchanged.
    /// </summary>
    bool HoldingBlock = false;

    int Arm;

    GameObject EndGameUI;
    // Use this for initialization
    void Start () {
        //Checks which gameObject is the instantiate of the opposite player and sets it to a variable
        foreach(GameObject go in GameObject.FindGameObjectsWithTag("Player"))
        {
            if(go != gameObject)
            {
                OtherPlayer = go.GetComponent<PlayerManager>();
            }
        }

        characterState = Move.Idle;
        
        // The HP bar is chosen by object name, so the object must be named Player1 or Player2 for
        // TakeDamage to find a bar.
        if (name == "Player1")
        {
            HealthUI = GameObject.Find("HPBar1");
        }
        if (name == "Player2")
        {
            HealthUI = GameObject.Find("HPBar2");
        }
        EndGameUI = GameObject.Find("EndGameUI");
        audioSource = GetComponent<AudioSource>();
    }
    
    void GetRandomArm()
    {
        // The integer Range excludes the upper bound, so Arm is 0 or 1.
        Arm = Random.Range(0, 2);
        GotArm = true;
    }
	// Update is called once per frame
	void Update () {

        //sets the character state to idle if it is not doing an animation
        if (GetComponent<Animator>().GetInteger("Move") == 0)
        {
            characterState = Move.Idle;
            GotArm = false;
        }
        

	}
    
    //if no clothes have been moved then select a random arm to being using, then based on that value do animations on either arm. (constantly doing it but gotArm stops it)
    public void StartHighPunch()
    {
        // The arm stays fixed until Move returns to 0, so repeated presses in one attack use the
        // same arm.
        if (!GotArm)
        {
            GetRandomArm();
        }

        // Move 1 and 2 are high punches, one for each arm; 3 and 4 are the low ones.
        if (Arm == 0)
        {
            GetComponent<Animator>().SetInteger("Move", 1);
        }
        else
        {
            GetComponent<Animator>().SetInteger("Move", 2);
        }
    }
    public void StartLowPunch()
    {
        if (!GotArm)
        {
            GetRandomArm();
        }

        if (Arm == 0)
        {
            GetComponent<Animator>().SetInteger("Move", 3);
        }
        else
        {
            GetComponent<Animator>().SetInteger("Move", 4);
        }
    }

    // the punches each do the actual attacking based on if the player is able to attack and tells the other player they are being punched
    public void HighPunch() //moved by animation event
    {
        if (CanPlayerAttack())
        {
            characterState = Move.HighPunch;
            OtherPlayer.TakeDamage(characterState);
            Debug.Log(name + "High Punch!");
        }
    }
    public void LowPunch() //moved by animation event
    {
        if (CanPlayerAttack())
        {
            characterState = Move.LowPunch;
            OtherPlayer.TakeDamage(characterState);
            Debug.Log(name + "Low Punch!");
        }
    }
    // Checks if the player has enough idle frames to punch
    bool CanPlayerAttack()
    {
        if (characterState == Move.Idle || characterState == Move.LowIdle)
        {
            return true;
        }
        return false;
    }

    //Sets animator to block animations and sets the character state
    public void HighBlock()
    {
        // Blocking is refused mid-punch. Setting one height's flag always clears the other, so
        // only one block is active.
        if (CanPlayerBlock())
        {
            Debug.Log(name + "High Block!");
            GetComponent<Animator>().SetBool("BlockingHigh", true);
            GetComponent<Animator>().SetBool("BlockingLow", false);

            // TakeDamage reads the animator flags, not characterState. The state matters only for
            // whether punching and blocking are allowed.
            if (HoldingBlock == true)
            {
                characterState = Move.HighBlock;
            }
            
        }
    }
    public void LowBlock()
    {
        if (CanPlayerBlock())
        {
            Debug.Log(name + "Low Block!");
            GetComponent<Animator>().SetBool("BlockingLow", true);
            GetComponent<Animator>().SetBool("BlockingHigh", false);
          
            if (HoldingBlock == true)
            {
                characterState = Move.LowBlock;
            }
        }
    }
    public void SetHoldingBlock(bool h)
    {
        HoldingBlock = h;
    }

    /// <summary>
    /// A version with no argument, since animation events cannot pass a bool.
    /// </summary>
    public void SetHoldingBlockTrue()
    {
        HoldingBlock = true;
    }
    //checks if the character is punching
    bool CanPlayerBlock()
    {
        if (characterState == Move.HighPunch || characterState == Move.LowPunch)
        {
            return false;
        }
        return true;
    }
    // when the character gets hit with an attack, this moves the players health and if the player is blocking it 
    // chooses back to block animation and plays the blocking noise. If not blocking then it plays the un blocked hit noise.
    public void TakeDamage(Move incomingMove)
    {
        // A block counts only when its height matches the punch. A high block against a low punch
        // takes full damage.
        if (GetComponent<Animator>().GetBool("BlockingHigh") && incomingMove == Move.HighPunch)
        {
            Health -= BlockedDamage;
            // Health % 1 is 0 only at whole-number health. With the default 2 damage, 100 goes to
            // 98 and removes one block.
            if((Health % 1) == 0)
            {
                // playerID picks which end of the bar empties.
                HealthUI.GetComponent<HealthUI>().RemoveHP(GetComponent<InputHandler>().playerID, 1);
            }
            audioSource.clip = Block;
            audioSource.Play();
        }
        else if (GetComponent<Animator>().GetBool("BlockingLow") && incomingMove == Move.LowPunch)
        {
            Health -= BlockedDamage;
            if ((Health % 1) == 0)
            {
                HealthUI.GetComponent<HealthUI>().RemoveHP(GetComponent<InputHandler>().playerID, 1);
            }
            audioSource.clip = Block;
            audioSource.Play();
        }
        else
        {
            // An unblocked hit removes 3 blocks at whole-number health and 2 otherwise. With the
            // default 10 damage, 100 goes to 90 and removes 3.
            Health -= UnBlockedDamage;
            if ((Health % 1) == 0)
            {
                HealthUI.GetComponent<HealthUI>().RemoveHP(GetComponent<InputHandler>().playerID, 3);
            }
            else
            {
                HealthUI.GetComponent<HealthUI>().RemoveHP(GetComponent<InputHandler>().playerID, 2);
            }
            audioSource.clip = Hit;
            audioSource.Play();
        }
        CheckHealth();
    }
    // whilst updating the characters health is checked and if any of the values are below the threshold
    // of their health they will move whichever part of there clothing this occurs on to the ground and spawn
    // a pixelated version of the clothes used
    void CheckHealth()
    {
        // At most one piece drops per hit, checked legs first, then chest, then hat. A hit from 40
        // to 10 drops only the legs; the chest and hat go on later hits.
        if (Health <= 10 && Leg.GetComponent<SpriteRenderer>().enabled == true)
        {
            Leg.GetComponent<SpriteRenderer>().enabled = false;
            Leg.transform.position = new Vector2(LegX, LegY);
            // If Leg is already the pixel version, no second copy is spawned.
            if (Leg != PixelLegs)
            {
                GameObject tempLeg = Instantiate(PixelLegs);


                tempLeg.transform.SetParent(gameObject.transform);
                tempLeg.GetComponent<ClothesScript>().SetPos();
            }
        }
        else if (Health <= 22 && Chest.GetComponent<SpriteRenderer>().enabled == true)
        {
            Chest.GetComponent<SpriteRenderer>().enabled = false;
            Chest.transform.position = new Vector2(ChestX, ChestY);
            if (Chest != PixelBody)
            {
                GameObject tempBody = Instantiate(PixelBody);
                tempBody.transform.SetParent(gameObject.transform);
                tempBody.GetComponent<ClothesScript>().SetPos();
            }

        }
        else if (Health <= 30 && Head.GetComponent<SpriteRenderer>().enabled == true)
        {
            Head.GetComponent<SpriteRenderer>().enabled = false;
            Head.transform.position = new Vector2(HeadX, HeadY);
            if (Head != PixelHead)
            {
                GameObject tempHead = Instantiate(PixelHead);
                tempHead.transform.SetParent(gameObject.transform);
                tempHead.GetComponent<ClothesScript>().SetPos();
            }

        }
        else if(Health <= 0)
        {
            DestroyPlayer();
        }
    }

    void DestroyPlayer()
    {
        Destroy(gameObject);
    }
    //helper to save typing in the animation events
    public void MoveClothesLeft()
    {
        // Moves 0.025 units in each piece's own space, which is the default for Translate.
        Head.transform.Translate(Vector3.left * 0.025f);
        Chest.transform.Translate(Vector3.left * 0.025f);
        Leg.transform.Translate(Vector3.left * 0.025f);
    }
    public void MoveClothesLeftAmount(float amount)
    {
        Head.transform.Translate(Vector3.left * amount);
        Chest.transform.Translate(Vector3.left * amount);
        Leg.transform.Translate(Vector3.left * amount);
    }
    public void MoveClothesRight()
    {
        Head.transform.Translate(Vector3.right * 0.025f);
        Chest.transform.Translate(Vector3.right * 0.025f);
        Leg.transform.Translate(Vector3.right * 0.025f);
    }
    public void MoveClothesRightAmount(float amount)
    {
        Head.transform.Translate(Vector3.right * amount);
        Chest.transform.Translate(Vector3.right * amount);
        Leg.transform.Translate(Vector3.right * amount);
    }



}
