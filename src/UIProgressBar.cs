/*
 * Spins the loading-bar image without stopping around its local forward axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIProgressBar : MonoBehaviour
{

    public Image loadingBar;
    public Text progress;

    public float rotationSpeedFactor = 20f;

    // Use this for initialization
    void Start ()
    {
    }

    private void Update()
    {
        // At the default factor of 20, this turns 200 degrees per second.
        loadingBar.transform.Rotate(Vector3.forward * rotationSpeedFactor * Time.deltaTime * 10);
    }

}
