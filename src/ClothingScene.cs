/*
 * Copies each player's selector indices into the ClothingManager's chosen hat, body and legs, then
 * loads scene 2, where the ClothingManager spawns those pieces onto the players.
 */
using UnityEngine;

public class ClothingScene : MonoBehaviour {

    public void Ready()
    {
        //Sets the values on the ClothingManager
        manager.MainHatP1 = manager.HatList[manager.SelectP1.GetComponent<HatSelect>().CurrentHatInt()];
        manager.MainBodyP1 = manager.BodyList[manager.SelectP1.GetComponent<BodySelect>().CurrentBodyInt()];
        manager.MainLegsP1 = manager.LegsList[manager.SelectP1.GetComponent<LegsSelect>().CurrentLegsInt()];

        manager.MainHatP2 = manager.HatList[manager.SelectP2.GetComponent<HatSelect>().CurrentHatInt()];
        manager.MainBodyP2 = manager.BodyList[manager.SelectP2.GetComponent<BodySelect>().CurrentBodyInt()];
        manager.MainLegsP2 = manager.LegsList[manager.SelectP2.GetComponent<LegsSelect>().CurrentLegsInt()];
        // Loading has to come after the assignments, because the manager reads the Main fields
        // when scene 2 loads.
        Application.LoadLevel(2);
    }
    

    private ClothingManager manager;
	// Use this for initialization
	void Start () {
        manager = GameObject.Find("ClothingManager").GetComponent<ClothingManager>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
