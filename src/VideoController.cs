/*
 * On the first start of the scene, plays five video players one after another, moving on when
 * Return is pressed. It then hands control to gameplay by setting gameActive and showing the
 * inventory overlay. firstPlay is static, so later loads of the scene in the same run skip
 * straight to gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class VideoController : MonoBehaviour
{
    public GameObject videoCanvas;
    public VideoPlayer video1;
    public VideoPlayer video2;
    public VideoPlayer video3;
    public VideoPlayer video4;
    public VideoPlayer video5;
    public GameObject blackScreen;
    public GameObject gameState;
    public GameObject inventoryOverlay;

    int sceneCounter;
    public static bool firstPlay = true;

    void Start()
    {
        if (firstPlay)
        {
            video1.Play();

            StartCoroutine(VideoDelay());
        }
        else
        {
            blackScreen.SetActive(false);
            gameState.GetComponent<GameState>().gameActive = true;
            inventoryOverlay.SetActive(true);
        }
    }
    private IEnumerator VideoDelay()
    {
        // The video canvas appears 0.4 seconds after the first video starts.
        yield return new WaitForSeconds(0.4f);
        videoCanvas.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // check for each video and switch them at the push of the enter key
        if (firstPlay && sceneCounter < 5 && Input.GetKeyDown(KeyCode.Return))
        {
            // Counts Return presses up to 5; once firstPlay is false the counter stays at 0 and
            // none of the branches below fire.
            sceneCounter++;
        }

        if (Input.GetKeyDown(KeyCode.Return) && sceneCounter == 1)
        {
            video1.Stop();
            video2.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Return) && sceneCounter == 2)
        {
            video2.Stop();
            video3.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Return) && sceneCounter == 3)
        {
            video3.Stop();
            video4.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Return) && sceneCounter == 4)
        {
            video4.Stop();
            video5.Play();
            blackScreen.SetActive(false);
            // Moves the counter to 5 without another key press, so the next branch can end the
            // intro once video5 stops playing.
            sceneCounter++;
        }
        else if (sceneCounter == 5 && !video5.isPlaying) // if last video is no longer playing, than disable the video overlay and enable the player
        {
            videoCanvas.SetActive(false);
            // Moving the counter to 6 keeps this branch from running again.
            sceneCounter++;
            gameState.GetComponent<GameState>().gameActive = true;
            firstPlay = false;
            blackScreen.SetActive(false);
            inventoryOverlay.SetActive(true);
        }
    }
}
