using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneChangerScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     /// <summary>
     /// sceneNum is a build-settings index, and loading replaces all open scenes.
     /// </summary>
     public void SceneChanger(int sceneNum){
        SceneManager.LoadScene(sceneNum);
    }
}
