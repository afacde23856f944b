using UnityEngine;

public class LevelChanger : MonoBehaviour
{

    public int nextLv;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged Player loads level nextLv, a build-settings index.
        if(other.gameObject.CompareTag("Player")){
            Application.LoadLevel(nextLv);
        }
    }
}
