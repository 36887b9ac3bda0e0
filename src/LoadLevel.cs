/*
 * Loads the scene at build index 1 whenever Load is invoked.
 */
using UnityEngine;


public class LoadLevel : MonoBehaviour {

    public void Load()
    {
        Application.LoadLevel(1);
    }
}
