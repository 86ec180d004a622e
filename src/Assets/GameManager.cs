/*
 * Runs the level's lives, respawn, coin display and end-of-level state. While the player is not
 * alive, Update waits timeToRespawn seconds, then either respawns the player at spawnPoint or, on
 * the last life, sets isGameOver. Once isGameOver or isLevelFinished is set, the end panel is
 * shown and Escape returns to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Variables
    public int coins;
    public Transform spawnPoint;

    public int lives = 3;


    public PlayerController player;
    public float timeToRespawn = 2f;
    private float timer;

    public bool isGameOver;
    public bool isLevelFinished;

    public Text livesText;
    public Text coinsText;
    public GameObject levelEndPanel;
    public Text gameOver;
    private int target = 60;
    void Start()
    {
        player.transform.position = spawnPoint.position;
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = target; 
    }

    void Update()
    {
         Application.targetFrameRate = target;
        if(player.isalive == false){
            // With timeToRespawn at 2, the dead player stays down for about two seconds of frames
            // before the branch below runs.
            if (timer < timeToRespawn)
            {
                timer += Time.deltaTime;
            }else if(lives>1){
                lives--;
                // Resetting the timer here lets the next death wait the full delay again.
                timer = 0;
                player.transform.position = spawnPoint.position;
                player.isalive = true;
                livesText.text = "x" + lives.ToString();
            }else{
                lives--;
                isGameOver = true;
                livesText.text = "x0";
            }          
            
        }

        if(isGameOver||isLevelFinished){
            //Activar el panel de fin de nivel
            levelEndPanel.SetActive(true);
           
            if(isGameOver)
            {
                gameOver.text = "GAMEOVER";
            }
            // This check runs after the game over check, so if both flags are set the panel reads
            // "FINISHED".
            if(isLevelFinished)
            {
                gameOver.text = "FINISHED";
            }
            
                

            
            //Si se presiona la tecla escape, se regresa al menú principal
            if(Input.GetKeyDown(KeyCode.Escape)){
                SceneManager.LoadScene(0);
                
            }
        }

        coinsText.text = "x" + coins.ToString(); 
    }


    public void Finish(){
        isLevelFinished=true;
    }
    

}
