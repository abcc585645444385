using UnityEngine;

public class ADGGType : MonoBehaviour
{
    void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnEnable()
    {
        // The delay gives ADManager.Start a chance to set ggtype from getGGType before it is read
        // here.
        this.Invoke("hideWithoutAds",0.01f);
    }
    private void hideWithoutAds()
    {
        
      if (ADManager._instance.ggtype == 0)
        {
            this.gameObject.SetActive(false);
        }
       
    }
}
