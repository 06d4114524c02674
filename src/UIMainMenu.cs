/*
 * Runs the start menu built with UI Toolkit. Start finds five buttons and the loading screen's
 * progress bar by name, then gives every button the same pair of hover handlers and its own click
 * handler. Hovering swaps an icon's white variant for its plain one and back by toggling display.
 * The settings and question-mark buttons replace StartPage with their panel and the back buttons
 * reverse that, while Play shows the loading screen, hides the menu and loads build index 1
 * asynchronously, filling the progress bar every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.SceneManagement;

public class UIMainMenu : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject loadingScreen;


    private VisualElement rootUIMainMenu;
    private VisualElement rootUIloadingScreen;
    private Button buttonPlay;
    private Button buttonSettings;
    private Button buttonQuestionmark;
    private Button buttonSettingsPanelBack;
    private Button buttonCreditsPanelBack;
    private ProgressBar progressBar;

    /// <summary>
    /// Every queried name must exist in the UXML, because Q returns null for a missing element and
    /// the RegisterCallback or clicked lines below would then throw.
    /// </summary>
    void Start()
    {
        rootUIMainMenu = mainMenu.GetComponent<UIDocument>().rootVisualElement;
        rootUIloadingScreen = loadingScreen.GetComponent<UIDocument>().rootVisualElement;


        // Buttons
        {
            buttonSettings = rootUIMainMenu.Q<Button>("ButtonSettings");
            buttonQuestionmark = rootUIMainMenu.Q<Button>("ButtonQuestionmark");
            buttonSettingsPanelBack = rootUIMainMenu.Q<Button>("ButtonSettingsPanelBack");
            buttonCreditsPanelBack = rootUIMainMenu.Q<Button>("ButtonCreditsPanelBack");
            buttonPlay = rootUIMainMenu.Q<Button>("ButtonPlay");
            progressBar = rootUIloadingScreen.Q<ProgressBar>("ProgressBar");
        }

        // MouseOverEvent
        {
            // Play
            {
                // All five buttons share these two handlers, which tell the buttons apart by the
                // name of the event target.
                buttonPlay.RegisterCallback<PointerEnterEvent>(OnButtonHoverIn);
                buttonPlay.RegisterCallback<PointerLeaveEvent>(OnButtonHoverOut);
            }
            // ButtonSettings
            {
                buttonSettings.RegisterCallback<PointerEnterEvent>(OnButtonHoverIn);
                buttonSettings.RegisterCallback<PointerLeaveEvent>(OnButtonHoverOut);
            }
            // ButtonQuestionmark
            {
                buttonQuestionmark.RegisterCallback<PointerEnterEvent>(OnButtonHoverIn);
                buttonQuestionmark.RegisterCallback<PointerLeaveEvent>(OnButtonHoverOut);
            }
            // ButtonSettingsPanelBack
            {
                buttonSettingsPanelBack.RegisterCallback<PointerEnterEvent>(OnButtonHoverIn);
                buttonSettingsPanelBack.RegisterCallback<PointerLeaveEvent>(OnButtonHoverOut);
            }
            // ButtonCreditsPanelBack
            {
                buttonCreditsPanelBack.RegisterCallback<PointerEnterEvent>(OnButtonHoverIn);
                buttonCreditsPanelBack.RegisterCallback<PointerLeaveEvent>(OnButtonHoverOut);
            }
        }

        // ClickEvents
        {
            // Clicks use the Button.clicked delegate, which is separate from the hover callbacks
            // registered above.
            buttonPlay.clicked += ButtonPlayEvent;
            buttonSettings.clicked += ButtonSettingsEvent;
            buttonQuestionmark.clicked += ButtonQuestionmarkEvent;
            buttonSettingsPanelBack.clicked += ButtonSettingsPanelBackEvent;
            buttonCreditsPanelBack.clicked += ButtonCreditsPanelBackEvent;
        }
    }

    // MouseOverEvents
    private void OnButtonHoverIn(PointerEnterEvent evt)
    {
        // Play
        {
            // Each block reads the target name again and only the block whose name matches acts;
            // every hovered button name is also logged.
            string element = (evt.target as VisualElement).name;
            Debug.Log(element);
            if (element == "ButtonPlay")
            {
                // Entering ButtonPlay hides PlayWhite and shows Play, and the other blocks follow
                // the same pattern of a plain name and a name ending in White.
                rootUIMainMenu.Q("PlayWhite").style.display = DisplayStyle.None;
                rootUIMainMenu.Q("Play").style.display = DisplayStyle.Flex;
            }
        }
        // ButtonSettings
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonSettings")
            {
                rootUIMainMenu.Q("SettingsWhite").style.display = DisplayStyle.None;
                rootUIMainMenu.Q("Settings").style.display = DisplayStyle.Flex;
            }
        }
        // ButtonQuestionmark
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonQuestionmark")
            {
                rootUIMainMenu.Q("QuestionmarkWhite").style.display = DisplayStyle.None;
                rootUIMainMenu.Q("Questionmark").style.display = DisplayStyle.Flex;
            }
        }
        // ButtonSettingsPanelBack
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonSettingsPanelBack")
            {
                rootUIMainMenu.Q("SettingsPanelBackWhite").style.display = DisplayStyle.None;
                rootUIMainMenu.Q("SettingsPanelBack").style.display = DisplayStyle.Flex;
            }
        }
        // ButtonCreditsPanelBack
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonCreditsPanelBack")
            {
                rootUIMainMenu.Q("CreditsPanelBackWhite").style.display = DisplayStyle.None;
                rootUIMainMenu.Q("CreditsPanelBack").style.display = DisplayStyle.Flex;
            }
        }



    }

    private void OnButtonHoverOut(PointerLeaveEvent evt)
    {
        // Play
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonPlay")
            {
                // Leaving a button restores its white variant, the exact reverse of
                // OnButtonHoverIn, so both handlers must be kept in step when a button is added.
                rootUIMainMenu.Q("PlayWhite").style.display = DisplayStyle.Flex;
                rootUIMainMenu.Q("Play").style.display = DisplayStyle.None;
            }

        }
        // ButtonSettings
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonSettings")
            {
                rootUIMainMenu.Q("SettingsWhite").style.display = DisplayStyle.Flex;
                rootUIMainMenu.Q("Settings").style.display = DisplayStyle.None;
            }

        }
        // ButtonQuestionmark
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonQuestionmark")
            {
                rootUIMainMenu.Q("QuestionmarkWhite").style.display = DisplayStyle.Flex;
                rootUIMainMenu.Q("Questionmark").style.display = DisplayStyle.None;
            }

        }
        // ButtonSettingsPanelBack
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonSettingsPanelBack")
            {
                rootUIMainMenu.Q("SettingsPanelBackWhite").style.display = DisplayStyle.Flex;
                rootUIMainMenu.Q("SettingsPanelBack").style.display = DisplayStyle.None;
            }

        }
        // ButtonCreditsPanelBack
        {
            string element = (evt.target as VisualElement).name;
            if (element == "ButtonCreditsPanelBack")
            {
                rootUIMainMenu.Q("CreditsPanelBackWhite").style.display = DisplayStyle.Flex;
                rootUIMainMenu.Q("CreditsPanelBack").style.display = DisplayStyle.None;
            }

        }
    }

    //ClickEvents
    public void ButtonPlayEvent()
    {
        // The coroutine runs on this component, so its GameObject must stay active until loading
        // ends or the progress updates stop.
        loadingScreen.SetActive(true);
        mainMenu.SetActive(false);
        StartCoroutine(LoadLevelAsync());
    }

    public void ButtonSettingsEvent()
    {
        // Only one page is shown at a time: the panel becomes Flex while StartPage goes None, and
        // the matching back handler undoes this.
        rootUIMainMenu.Q("StartPage").style.display = DisplayStyle.None;
        rootUIMainMenu.Q("SettingsPanel").style.display = DisplayStyle.Flex;
    }

    public void ButtonQuestionmarkEvent()
    {
        rootUIMainMenu.Q("StartPage").style.display = DisplayStyle.None;
        rootUIMainMenu.Q("CreditsPanel").style.display = DisplayStyle.Flex;
    }

    public void ButtonSettingsPanelBackEvent()
    {
        rootUIMainMenu.Q("SettingsPanel").style.display = DisplayStyle.None;
        rootUIMainMenu.Q("StartPage").style.display = DisplayStyle.Flex;
    }

    public void ButtonCreditsPanelBackEvent()
    {
        rootUIMainMenu.Q("CreditsPanel").style.display = DisplayStyle.None;
        rootUIMainMenu.Q("StartPage").style.display = DisplayStyle.Flex;
    }

    private IEnumerator LoadLevelAsync()
    {
        // Build index 1 is loaded in the default single mode, so it replaces the current scene
        // once it finishes.
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(1);

        while (!loadOperation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // maps it onto 0 to 1; a progress of 0.45 shows as 0.5.
            float progressValue = Mathf.Clamp01(loadOperation.progress / 0.9f);
            progressBar.value = progressValue;

            // Waits one frame per pass, so the bar refreshes once a frame until isDone.
            yield return null;
        }
    }
}
