using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CallScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Loads by name, so MainScene must be listed in the build settings.
    /// </summary>
    public void changeScene()
    {
        SceneManager.LoadScene("MainScene");
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
