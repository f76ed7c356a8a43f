// Stand-in for the loading-screen asset's scene loader: it loads the scene through SceneManager.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level) => SceneManager.LoadScene(level);
}
