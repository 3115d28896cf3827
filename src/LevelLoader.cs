/*
 * Loads the Game scene after firing the Start transition trigger and waiting one second. Other
 * scripts request the load by setting Loadgame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public Animator anim;
    public bool Loadgame;
    public static LevelLoader instance;
    private void Awake()
    {
        instance = this;
    }
    public void LoadGame()
    {
        StartCoroutine(LoadLevel());
    }
    IEnumerator LoadLevel()
    {
        anim.SetTrigger("Start");

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("Game");
    }

    void Update()
    {
        // Clearing the flag first means one request starts exactly one load.
        if (Loadgame)
        {
            Loadgame = false;
            LoadGame();
        }
    }
}
