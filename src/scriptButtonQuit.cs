/*
 * Quits the running application when onClick is called.
 */
using UnityEngine;

public class scriptButtonQuit : MonoBehaviour {

    public void onClick()
    {
        Application.Quit();
    }
}
