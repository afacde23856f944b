/*
 * Pauses and resumes play: every frame it reads the flag that PauseOn and PauseOff set, shows or
 * hides pausedPanel, toggles the falldown, taptomove and stop components on a, player and p, and
 * sets Time.timeScale to 0 or 1.
 */
using UnityEngine;

public class PausedScipts : MonoBehaviour
{
   public GameObject pausedPanel;
   private bool paused;
   public GameObject player;
   public GameObject p;
   public GameObject a;
    // Start is called before the first frame update
    void Start()
    {
        pausedPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(paused){
            pausedPanel.SetActive(true);
            a.GetComponent<falldown>().enabled = false;
            player.GetComponent<taptomove>().enabled = false;
            p.GetComponent<stop>().enabled = false;

            // Update still runs at timeScale 0, so a later PauseOff is applied on the next frame.
            Time.timeScale = 0;
        }else{
            Time.timeScale = 1;
            pausedPanel.SetActive(false);
            a.GetComponent<falldown>().enabled = true;
            p.GetComponent<stop>().enabled = true;
            player.GetComponent<taptomove>().enabled = true;


        }
    }

    public void PauseOn(){
        paused = true;
        
    }
    public void PauseOff(){
        paused = false;
    }
}
