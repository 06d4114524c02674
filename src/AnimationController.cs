/*
 * Drives the player character's animator and walking sound from input and player physics each
 * frame while the game is active. It also opens or closes whichever interactable the interaction
 * scanner currently reports. Movement keys set a signed Speed parameter only when the player's
 * rigidbody moves faster than a small tolerance, and the footstep sound starts or stops with it.
 * Jump, grounded and near-ground flags are copied from the player movement component every frame.
 * PickUp and Pickel are called by other components and raise a bool that a short coroutine clears
 * again, giving a one-off animation pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationController : MonoBehaviour
{   
    public GameObject interactionScript;
    public GameObject TibuAnimator;
    public GameObject PlayerObject;
    public GameObject AudioController;
    public GameObject gameState;
    private bool fPressed;
    private bool reset;
    private Animator currentAnimator;
    /// <summary>
    /// Speed threshold compared with the full rigidbody velocity magnitude, vertical part included;
    /// for example, a held w with the body at 0.3 keeps Speed at 0 and stops the footsteps.
    /// </summary>
    private float holdMovementBackTolerance = 0.4f;

    void Update()
    {
        if (gameState.GetComponent<GameState>().gameActive){
            if(interactionScript.GetComponent<Interactionables>().currentInteractableObject != null){
                currentAnimator = interactionScript.GetComponent<Interactionables>().currentInteractableObject.GetComponent<Animator>();
                fPressed = Input.GetKey("f");
                reset = Input.GetKey("g");
                // Each key resets the opposite trigger first, so only the latest request is
                // pending; holding both keys leaves close set, because g is handled after f.
                if(fPressed){
                    currentAnimator.ResetTrigger("close");
                    currentAnimator.SetTrigger("open");
                }
                if(reset){
                    currentAnimator.ResetTrigger("open");
                    currentAnimator.SetTrigger("close");
                }
            }else{
                currentAnimator = null;
            }

            // w is checked before s, so holding both plays forward movement. WalkingAudioPlay can
            // be called every frame because the audio controller only restarts the clip after a
            // stop.
            if (Input.GetKey("w"))
            {
                if (PlayerObject.GetComponent<Rigidbody>().velocity.magnitude > holdMovementBackTolerance)
                {
                    TibuAnimator.GetComponent<Animator>().SetFloat("Speed", 1);
                    AudioController.GetComponent<AudioController>().WalkingAudioPlay();
                }
                else
                {
                    TibuAnimator.GetComponent<Animator>().SetFloat("Speed", 0);
                    AudioController.GetComponent<AudioController>().WalkingAudioStop();
                }
            }
            else if (Input.GetKey("s"))
            {
                if (PlayerObject.GetComponent<Rigidbody>().velocity.magnitude > holdMovementBackTolerance)
                {
                    TibuAnimator.GetComponent<Animator>().SetFloat("Speed", -1);
                    AudioController.GetComponent<AudioController>().WalkingAudioPlay();
                }
                else
                {
                    TibuAnimator.GetComponent<Animator>().SetFloat("Speed", 0);
                    AudioController.GetComponent<AudioController>().WalkingAudioStop();
                }
            }
            else
            {
                TibuAnimator.GetComponent<Animator>().SetFloat("Speed", 0);
                AudioController.GetComponent<AudioController>().WalkingAudioStop();
            }

            if(PlayerObject.GetComponent<PlayerMovement>().jumpAnimation){
                TibuAnimator.GetComponent<Animator>().SetBool("Jump", true);
            }else{
                TibuAnimator.GetComponent<Animator>().SetBool("Jump", false);
            }

            if (PlayerObject.GetComponent<PlayerMovement>().IsGrounded())
            {
                TibuAnimator.GetComponent<Animator>().SetBool("IsGrounded", true);
            }
            else
            {
                TibuAnimator.GetComponent<Animator>().SetBool("IsGrounded", false);
            }

            // IsNearGround is reported only while falling, so rising past the ground check during
            // a jump keeps it false.
            if(PlayerObject.GetComponent<PlayerMovement>().IsNearGround() && PlayerObject.GetComponent<Rigidbody>().velocity.y < 0)
            {
                TibuAnimator.GetComponent<Animator>().SetBool("IsNearGround", true);
            }
            else
            {
                TibuAnimator.GetComponent<Animator>().SetBool("IsNearGround", false);
            }
        }
    }

    /// <summary>
    /// PickUp stays true for 0.1 seconds through PickUpCoolDown; sound is false when a click picked
    /// nothing up, so only the animation plays.
    /// </summary>
    public void PickUp(bool sound){
        TibuAnimator.GetComponent<Animator>().SetBool("PickUp", true);
        StartCoroutine(PickUpCoolDown());
        if(sound){
            AudioController.GetComponent<AudioController>().PickUpAudio();
        }
    }

    IEnumerator PickUpCoolDown(){
        yield return new WaitForSeconds(0.1f);
        TibuAnimator.GetComponent<Animator>().SetBool("PickUp", false);
    }

    public void Pickel(){
        TibuAnimator.GetComponent<Animator>().SetBool("Pickel", true);
        StartCoroutine(PickelCoolDown());
    }

    IEnumerator PickelCoolDown(){
        yield return new WaitForSeconds(0.1f);
        TibuAnimator.GetComponent<Animator>().SetBool("Pickel", false);
    }
}
