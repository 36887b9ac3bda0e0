/*
 * Lets a player cycle through the leg sprites in the ClothingManager's LegsList and shows the
 * current one on a UI Image. The chosen index is read later through CurrentLegsInt when the
 * selection is confirmed, so it must stay a valid index into LegsList.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegsSelect : MonoBehaviour {

    public GameObject LeftLegsButton;
    public GameObject RightLegsButton;
    public GameObject Leg;
    private int currentImage = 0;
    GameObject clothesControl;
    // Use this for initialization
    void Start()
    {
        clothesControl = GameObject.Find("ClothingManager");
        SetSprite();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LeftButton()
    {
        currentImage--;
        if (currentImage < 0)
        {
            // Wraps backward: with five leg options, stepping left from 0 gives 4.
            currentImage = clothesControl.GetComponent<ClothingManager>().LegsList.Count - 1;
        }
        SetSprite();
    }
    public void RightButton()
    {
        currentImage++;
        if (currentImage > clothesControl.GetComponent<ClothingManager>().LegsList.Count - 1)
        {
            currentImage = 0;
        }
        SetSprite();
    }
    public void SetSprite()
    {
        Leg.GetComponent<Image>().sprite = clothesControl.GetComponent<ClothingManager>().LegsList[currentImage].GetComponent<SpriteRenderer>().sprite;
    }
    public int CurrentLegsInt()
    {
        return currentImage;
    }
}
