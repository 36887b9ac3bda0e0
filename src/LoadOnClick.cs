/*
 * Loads whichever scene build index the caller passes to LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadOnClick : MonoBehaviour {

	public void LoadScene(int level)
	{
			Application.LoadLevel(level);   
	}
}
