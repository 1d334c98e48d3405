/*
 * Splash sequence: after one second it reveals semText and clears the clip reference, then waits
 * another second and loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreen : MonoBehaviour
{
    public AnimationClip anim;

    public GameObject semText;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(timer());
    }

    IEnumerator timer()
    {
        yield return new WaitForSeconds(1);
        semText.SetActive(true);

        anim = null;

        yield return new WaitForSeconds(1);


        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
