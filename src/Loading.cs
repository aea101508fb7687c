/*
 * Waits three seconds on the loading scene and then loads GamePlay; pressing Escape during that
 * time quits the app.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Loading : MonoBehaviour 
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel("GamePlay");
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
