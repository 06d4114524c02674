/*
 * Plays the game's sound effects from assigned audio sources; footsteps keep a flag so repeated
 * play requests every frame start the clip only once after each stop.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{   
    public GameObject animationController;
    public AudioSource stepsSound;
    public AudioSource pickUpSound;
    public AudioSource placeGemSound;
    public AudioSource fallingStoneSound;
    public AudioSource generatorSound;
    public AudioSource spitzhackeSound;
    
    /// <summary>
    /// True until WalkingAudioPlay starts the clip and set back by WalkingAudioStop, so the steps
    /// sound is not restarted from its beginning each frame.
    /// </summary>
    private bool fromStop = true;

    public void WalkingAudioPlay(){
        if(fromStop){
            stepsSound.Play();
            fromStop = false;
        }
    }

    public void WalkingAudioStop(){
        stepsSound.Stop();
        fromStop = true;
    }

    public void PickUpAudio(){
        pickUpSound.Play();
    }

    public void PlaceGem(){
        placeGemSound.Play();
    }

    public void FallingStone()
    {
        Debug.Log("Hallo");
        fallingStoneSound.Play();
    }

    public void Generator(){
        generatorSound.Play();
    }

    public void Spitzhacke(){
        spitzhackeSound.Play();
    }
}
