/*
 * Loads a scene by its build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void LoadLevel(int sceneNum)
    {
        SceneManager.LoadScene(sceneNum);
    }
}
