/*
 * Switches between the main and scene cameras around a falling-stone sequence, starts the room's
 * PlayStone animation, and passes the stone sound to the audio controller; each method is a public
 * no-argument hook.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject sceneCamera;
    public GameObject mainRoom;
    public GameObject audioController;

    public void StartStoneFall(){
        sceneCamera.SetActive(true);
        mainCamera.SetActive(false);
        mainRoom.GetComponent<Animator>().SetBool("PlayStone", true);
    }

    public void AfterStoneFall(){
        mainCamera.SetActive(true);
        sceneCamera.SetActive(false);
    }
    public void FallingStoneSound()
    {
        audioController.GetComponent<AudioController>().FallingStone();
    }
}
