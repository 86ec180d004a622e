/*
 * LoadGameLevel only stores the scene index and activates finalscene. The scene is loaded later,
 * in Update, on the first frame the control object is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject finalscene;
    public GameObject control;
    public void LoadGameLevel(int levelId){
        finalscene.SetActive(true);
        id=levelId;
    }

    public void ExitGame(){
        Application.Quit();
    }

    public int target = 60;
    private void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = target;     
    }

    private void Update()
    {
        if(control.activeSelf){
            
            SceneManager.LoadScene(id);

        }
        Application.targetFrameRate = target;
    }


    private int id;

}
