using UnityEngine;

public class loadingEnable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Invoke uses scaled time, so a timeScale of 0 keeps the loading object visible.
        Invoke("dispear",2f);
    }

    void dispear()
    {
        this.gameObject.SetActive(false);
    }
}
