/*
 * Plays the TutorialPanel animation forward on a panel when the player enters the trigger and
 * backward when the player leaves, then deactivates the panel once the reverse has had time to
 * finish. A trigger marked finalTut sets tutorialDone on entry, after which pressing E anywhere
 * loads the next level.
 */
using UnityEngine;
using System.Collections;

public class TutorialPanelTrigger : MonoBehaviour
{
    public UIPanel PanelToChange;
    public bool finalTut;
    public bool tutorialDone;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && tutorialDone)
        {
            Application.LoadLevel("Crate Maze Room v0.1");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // A DisablePanel still pending from an earlier exit would hide the panel while the player is inside.
            StopAllCoroutines();
            PanelToChange.gameObject.SetActiveRecursively(true);
            // Forward play uses a positive speed from time 0; the exit handler mirrors this with a
            // negative speed from the clip's end.
            PanelToChange.animation["TutorialPanel"].speed = Mathf.Abs(PanelToChange.animation["TutorialPanel"].speed);
            PanelToChange.animation["TutorialPanel"].time = 0;
            PanelToChange.animation.Play("TutorialPanel");

            if (finalTut)
                tutorialDone = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            PanelToChange.gameObject.SetActiveRecursively(true);
            PanelToChange.animation["TutorialPanel"].speed = -1 * Mathf.Abs(PanelToChange.animation["TutorialPanel"].speed);
            PanelToChange.animation["TutorialPanel"].time = PanelToChange.animation["TutorialPanel"].length;
            PanelToChange.animation.Play("TutorialPanel");
            StartCoroutine(DisablePanel());
        }
    }

    IEnumerator DisablePanel()
    {
        // The wait uses the clip length, which matches the reverse play only when the speed's
        // magnitude is 1.
        yield return new WaitForSeconds(PanelToChange.animation["TutorialPanel"].length);
        PanelToChange.gameObject.SetActiveRecursively(false); 
    }
}
