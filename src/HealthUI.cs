using UnityEngine;

public class HealthUI : MonoBehaviour {
    
    public GameObject HealthBlock;

    public int currentBlockIndex;

    /// <summary>
    /// Fixed at 50 slots; RemoveHP treats only indices 0 to 49 as valid.
    /// </summary>
    public GameObject[] HealthBlocks = new GameObject[50];

    // Use this for initialization
    void Start () {
        SetUpHealth();
    }

    void SetUpHealth()
    {
        

        float currentHPBarPositionX;
        float hPBarOffsetX;
        float currentHPBarPositionY;


        var pos = GetComponent<RectTransform>().transform.position;
        currentHPBarPositionX = pos.x - GetComponent<RectTransform>().sizeDelta.x/3.85f;
        hPBarOffsetX = 3;
        currentHPBarPositionY = transform.position.y;
        //this is the width of the hpBlock which is used as an offset so that they dont overlap
        for (int i = 0; i < 50; i++)
        {
            GameObject TempHealthBlock;
            TempHealthBlock = Instantiate(HealthBlock, new Vector3(currentHPBarPositionX, currentHPBarPositionY), Quaternion.identity);
            TempHealthBlock.transform.SetParent(gameObject.transform);
            TempHealthBlock.transform.localScale = new Vector3(1, 1, 1);
            HealthBlocks[i] = TempHealthBlock;

            currentHPBarPositionX += hPBarOffsetX;
        }



        

    }

	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Player 1's bar empties from currentBlockIndex downward and player 2's upward, so the two
    /// bars shrink from opposite ends. The starting index comes from the inspector.
    /// </summary>
    public void RemoveHP(int playerID, int BlocksRemoved)
    {
        print(playerID + " " + BlocksRemoved);
        if (playerID == 1)
        {
            for (int i = 0; i < BlocksRemoved; i++)
            {
                //Checks that the block that we are going to disable is actually in the array, then disables it
                if (currentBlockIndex >= 0 && currentBlockIndex <= 49)
                {
                    HealthBlocks[currentBlockIndex].SetActive(false);
                }
                else
                {
                    // Once the index is out of range the bar is empty. The index stays at -1 or
                    // 50, so later removals do nothing.
                    break;
                }
                currentBlockIndex--;
            }
            
        }
        else if(playerID == 2)
        {
            for (int i = 0; i < BlocksRemoved; i++)
            {
                //Checks that the block that we are going to disable is actually in the array, then disables it
                if (currentBlockIndex >= 0 && currentBlockIndex <= 49)
                {
                    HealthBlocks[currentBlockIndex].SetActive(false);
                }
                else
                {
                    break;
                }
                currentBlockIndex++;
            }
        }
    }
}
