/*
 * Lets a player cycle through the body sprites in the ClothingManager's BodyList and shows the
 * current one on a UI Image. The chosen index is read later through CurrentBodyInt when the
 * selection is confirmed, so it must stay a valid index into BodyList.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodySelect : MonoBehaviour {

    public GameObject LeftBodyButton;
    public GameObject RightBodyButton;
    public GameObject Body;
    private int currentImage = 0;
    GameObject clothesControl;
    // Use this for initialization
    void Start()
    {
        // Found by name in Start, so the ClothingManager object must already exist when this runs.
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
            // Wraps backward: with four bodies, stepping left from 0 gives 3.
            currentImage = clothesControl.GetComponent<ClothingManager>().BodyList.Count - 1;
        }
        SetSprite();
    }
    public void RightButton()
    {
        currentImage++;
        if (currentImage > clothesControl.GetComponent<ClothingManager>().BodyList.Count - 1)
        {
            currentImage = 0;
        }
        SetSprite();
    }
    public void SetSprite()
    {
      Body.GetComponent<Image>().sprite = clothesControl.GetComponent<ClothingManager>().BodyList[currentImage].GetComponent<SpriteRenderer>().sprite;
    }
    public int CurrentBodyInt()
    {
        return currentImage;
    }
}
