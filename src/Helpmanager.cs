/*
 * Shows the info panel at start, waits for the length of its Animator's current state on layer 0,
 * then loads the StartMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Helpmanager : MonoBehaviour
{
    public GameObject InfoPanel;
    // Use this for initialization
    void Start()
    {
        InfoPanel.SetActive(true);
        StartCoroutine(waitForAnim());

    }

    IEnumerator waitForAnim()
    {
        yield return new WaitForSeconds(InfoPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);

        SceneManager.LoadScene("StartMenu");
    }
}
