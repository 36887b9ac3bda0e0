using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds the clothing catalogue and each player's choices across scene loads, then dresses both
/// players when the fight scene loads.
/// </summary>
public class ClothingManager : MonoBehaviour {

    public GameObject SelectP1;
    public GameObject SelectP2;

    public List<GameObject> HatList = new List<GameObject>();
    public List<GameObject> BodyList = new List<GameObject>();
    public List<GameObject> LegsList = new List<GameObject>();

    public GameObject MainHatP1;
    public GameObject MainBodyP1;
    public GameObject MainLegsP1;

    public GameObject MainHatP2;
    public GameObject MainBodyP2;
    public GameObject MainLegsP2;
    // Use this for initialization
    void Start () {
        // Defaults every choice to the first entry, so each list needs at least one item.
        MainHatP1 = HatList[0];
        MainBodyP1 = BodyList[0];
        MainLegsP1 = LegsList[0];

        MainHatP2 = HatList[0];
        MainBodyP2 = BodyList[0];
        MainLegsP2 = LegsList[0];

        
    }

    // call DontDestroyOnLoad from an object which you want to keep alive, or from within in a child object
    // call DontDestroy on all instances and kill the redundant ones
    public void Awake()
    {
        

        // Another object with the same tag means a manager already exists. This new one destroys
        // itself so the older one, with its stored choices, survives.
        foreach (var obj in GameObject.FindGameObjectsWithTag(this.gameObject.tag))
        {
            if (obj != this.gameObject)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        // Keeps the manager and the players' choices alive when the fight scene replaces the
        // selection scene.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update () {
	    if(Application.loadedLevel == 1)
        {
            
        }
	}
    //Occurs after awake, instantiate all the characters and make them children of the player instances, then move the correct parts and fill in the variables on the playerManager



    void OnLevelWasLoaded()
    {
        // The selection panels are found again on every visit to scene 1, since earlier ones went
        // away with that scene.
        if (Application.loadedLevel == 1)
        {
            SelectP1 = GameObject.Find("ClothingSelectionP1");
            SelectP2 = GameObject.Find("ClothingSelectionP2");
        }
        if (Application.loadedLevel == 2)
        {
            // Scene 2 must contain objects named Player1 and Player2, each with a PlayerManager.
            var player1 = GameObject.Find("Player1");
            var player2 = GameObject.Find("Player2");


            //These are all the parts of the P1's equiped clothes
            GameObject p1Head = Instantiate(MainHatP1);
            // Parenting comes before SetPos, so the stored offset is applied relative to the
            // player.
            p1Head.transform.parent = player1.transform;
            p1Head.GetComponent<SpriteRenderer>().enabled = true;
            p1Head.GetComponent<ClothesScript>().SetPos();
            // PlayerManager uses Head, Chest and Leg to shift and drop these pieces during the
            // fight.
            player1.GetComponent<PlayerManager>().Head = p1Head;
            
          
            GameObject p1Body = Instantiate(MainBodyP1);
            p1Body.transform.parent = player1.transform;
            p1Body.GetComponent<SpriteRenderer>().enabled = true;
            p1Body.GetComponent<ClothesScript>().SetPos();
            player1.GetComponent<PlayerManager>().Chest = p1Body;

            GameObject p1Legs = Instantiate(MainLegsP1);
            p1Legs.transform.parent = player1.transform;
            p1Legs.GetComponent<SpriteRenderer>().enabled = true;
            p1Legs.GetComponent<ClothesScript>().SetPos();
            player1.GetComponent<PlayerManager>().Leg = p1Legs;


            //These are the parts of P2s equiped clothes
            GameObject p2Head = Instantiate(MainHatP2);
            p2Head.transform.parent = player2.transform;
            p2Head.GetComponent<SpriteRenderer>().enabled = true;
            p2Head.GetComponent<ClothesScript>().SetPos();
            player2.GetComponent<PlayerManager>().Head = p2Head;


            GameObject p2Body = Instantiate(MainBodyP2);
            p2Body.transform.parent = player2.transform;
            p2Body.GetComponent<SpriteRenderer>().enabled = true;
            p2Body.GetComponent<ClothesScript>().SetPos();
            player2.GetComponent<PlayerManager>().Chest = p2Body;

            GameObject p2Legs = Instantiate(MainLegsP2);
            p2Legs.transform.parent = player2.transform;
            p2Legs.GetComponent<SpriteRenderer>().enabled = true;
            p2Legs.GetComponent<ClothesScript>().SetPos();
            player2.GetComponent<PlayerManager>().Leg = p2Legs;
        }
    }
}
