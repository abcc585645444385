/*
 * Each enable of any InertEnable raises one shared static count; once it is greater than
 * ADManager.startAdtime, an interstitial is requested, either at once or after 0.01 s.
 */
using UnityEngine;

public class InertEnable : MonoBehaviour
{
    public bool isdelay = false;
    static int intime = 0;
    private void OnEnable()
    {
        intime++;
        if (isdelay)
        {
            Invoke("showInsert", 0.01f);
        }else
        {
            showInsert();
        }
       
    }

    private void showInsert()
    {
        print(gameObject.name + "==onenable"+ intime); 
        if (intime> ADManager._instance.startAdtime)
            ADManager._instance.showInsert();
    }
}
