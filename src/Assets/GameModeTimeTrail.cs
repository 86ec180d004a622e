/*
 * Counts levelTimer down only while the player is alive and the level is still running. When it
 * reaches zero, it kills the player once, and the control flag stops Die from repeating every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameModeTimeTrail : MonoBehaviour {
	//Propiedades
    public GameManager manager;
	public Text timerText;
   
    public float levelTimer = 100f;
	public PlayerController player;

    private bool control = true;

	private void Update () {     
        if(levelTimer > 0 && player.isalive && !manager.isGameOver && !manager.isLevelFinished)
        {   
            //Se disminuye el timer
                levelTimer -= Time.deltaTime;
        }else if(levelTimer <= 0 && control && !manager.isGameOver && !manager.isLevelFinished)
        {
            control = false;
            manager.player.Die();
        }

        //Texto Timer en Pantalla
            timerText.text = "Time: " + levelTimer.ToString("F0");
	}
}
