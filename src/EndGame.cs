/*
 * While the match is unresolved, checks both players' health each frame. Once it is decided, shows
 * the end screen with a tie or winner message, plays the matching clip once and stops checking.
 * Its buttons go to scene 0 or scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    public Text EndGameText;
    public PlayerManager P1;
    public PlayerManager P2;
    public GameObject EndGameUI;
    public AudioSource audioSource;
    public AudioClip Player1Wins;
    public AudioClip Player2Wins;
    public AudioClip DrawAudio;
    bool playedAudio;
    // Use this for initialization
    public bool gameEnd = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

        if (gameEnd == false) { 
        // The tie test comes first. If both players reached zero in the same frame, the
        // single-player branches below would otherwise report a winner.
        if (P1.Health <= 0 && P2.Health <= 0)
        {
            EndGameUI.SetActive(true);
            EndGameText.text = "Tie!!";
            audioSource.clip = DrawAudio;
                gameEnd = true;
                if (!playedAudio)
                {
                    audioSource.Play();
                    playedAudio = true;
                }
        }
        else if (P1.Health <= 0)
        {
            EndGameUI.SetActive(true);
            EndGameText.text = "Player 2 wins!!";
            audioSource.clip = Player2Wins;
                // Setting gameEnd stops all later checks, so the result shown stays fixed from
                // this frame on.
                gameEnd = true;
                if (!playedAudio)
                {
                    audioSource.Play();
                    playedAudio = true;
                }
        }
        else if (P2.Health <= 0)
        {
            EndGameUI.SetActive(true);
            EndGameText.text = "Player 1 wins!!";
            audioSource.clip = Player1Wins;
                gameEnd = true;
                if (!playedAudio)
                {
                    audioSource.Play();
                    playedAudio = true;
                }
        }
        else
        {
            // While both players still have health, the end screen stays hidden.
            EndGameUI.SetActive(false);
        }
        }
    }
    

    public void QuitButtonClicked()
    {
        Application.LoadLevel(0);
    }
    public void ContinueButtonClicked()
    {
        Application.LoadLevel(1);
    }
}
