using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine("GoToGameScence");
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator GoToGameScence()
    {
        yield return new WaitForSecondsRealtime(1f);
        SceneManager.LoadSceneAsync("Game");
        yield return null;
    }
}
