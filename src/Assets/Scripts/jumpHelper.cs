/*
 * Runs the jump tutorial as a numbered step machine shared between FixedUpdate and setHelpStep.
 * resetHelper shows the page at step 1. Outside calls to setHelpStep(1) and setHelpStep(2) move
 * the machine forward or mark a failure. While dontUpdateStep is false, FixedUpdate counts fixed
 * steps for waits and hold timers, and it pauses the game by setting Time.timeScale to 0 at the
 * points where the player must release. Steps 0, 2, 4 and 6 are timed in FixedUpdate, the odd
 * steps wait for setHelpStep, and step 8 ends the tutorial, after which completeTutorial saves the
 * finished flag and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class jumpHelper : MonoBehaviour
{
    // jump helper
    public static jumpHelper instance;

    //links
    public GameObject jumpHelperPage;
    public Animator jumpHelperPageAnimator;
    public GameObject jumpButtonIcon;
    public GameObject flipButtonIcon;
    public GameObject skipBut;
    public Text helpText;
    public Image horizontalFillImage;
    public Color horizontalStartColor;
    public Color horizontalFailColor;

    //vars
    private float startTimeScale;
    /// <summary>
    /// Set when the player releases too early; only resetHelper clears it.
    /// </summary>
    public bool dontRight;
    /// <summary>
    /// 0 wait, 1 press, 2 holding, 3 release to jump, 4 wait, 5 press flip, 6 holding flip, 7
    /// release to complete, 8 finished.
    /// </summary>
    public int helpStep;
    /// <summary>
    /// Counts FixedUpdate calls, so durations depend on the fixed timestep. It does not advance
    /// while Time.timeScale is 0, because no fixed steps run then.
    /// </summary>
    private int timer;
    /// <summary>
    /// Hold lengths in fixed steps for the jump and the flip; reaching one fills the bar
    /// completely.
    /// </summary>
    private int maxPrepareJump = 115;
    private int maxFlipTime = 45;
    /// <summary>
    /// Gate for FixedUpdate, set whenever a step waits for the player or has ended.
    /// </summary>
    private bool dontUpdateStep;

    void Awake()
    {
        instance = this;
    }
    //-------------------------------------------------------------------------

    // Use this for initialization
    void Start()
    {
        jumpHelperPage.SetActive(false);
        jumpHelperPageAnimator.enabled = false;
        // Captured once so that each pause is undone by restoring this value rather than by
        // assuming 1.
        startTimeScale = Time.timeScale;
    }
    //-------------------------------------------------------------------------

    public void resetHelper()
    {
        skipBut.SetActive(true);
        helpText.text = "Press and hold";
        jumpHelperPage.SetActive(true);
        jumpHelperPageAnimator.enabled = true;

        //reset ui
        helpText.color = Color.white;
        jumpHelperPageAnimator.Play("pressButton");

        //show buttons
        levelManager.currentLevelManager.firstFlipButton.gameObject.SetActive(false);
        levelManager.currentLevelManager.jumpButton.gameObject.SetActive(true);

        // Starts at step 1 with timing off, so nothing moves until the first setHelpStep(1).
        helpStep = 1;
        dontUpdateStep = true;
        timer = 0;
        jumpButtonIcon.SetActive(true);
        flipButtonIcon.SetActive(false);
        horizontalFillImage.fillAmount = 0;
        dontRight = false;
    }
    //-------------------------------------------------------------------------

    public void setHelpStep(int number)
    {
        horizontalFillImage.fillAmount = 0;

        // number says which pause triggered the call; cases 1 and 2 then branch on helpStep, and a
        // helpStep not listed there is ignored.
        switch (number)
        {
            // Only redraws the press prompt; helpStep is left unchanged.
            case 0: // after the first green game pause
                helpText.text = "Press and hold";
                helpText.color = Color.white;

                jumpHelperPageAnimator.enabled = true;
                jumpHelperPageAnimator.Play("pressButton");
                levelManager.currentLevelManager.jumpButton.gameObject.SetActive(true);
                break;

            case 1: //after the second green game pause
                switch (helpStep)
                {
                    case 1: // player pressed the button
                        skipBut.SetActive(false);
                        helpStep = 2;
                        horizontalFillImage.color = horizontalStartColor;
                        dontUpdateStep = false;
                        break;

                    // A second call while still at step 2 means the hold ended before the timer
                    // reached maxPrepareJump. The bar freezes at the share reached, e.g. 46 of 115
                    // steps shows 0.4, and the jump button is removed.
                    case 2: // player didn't hold the button long
                        helpText.color = horizontalFailColor;
                        horizontalFillImage.color = horizontalFailColor;
                        horizontalFillImage.fillAmount = (float)timer / (float)maxPrepareJump;
                        levelManager.currentLevelManager.jumpButton.gameObject.SetActive(false);

                        dontRight = true;
                        dontUpdateStep = true;
                        break;

                    // Reached only after FixedUpdate has paused time at the full hold, so time
                    // resumes here.
                    case 3: // jump 
                        Time.timeScale = startTimeScale;
                        helpStep = 4;
                        jumpHelperPage.SetActive(false);
                        levelManager.currentLevelManager.jumpButton.gameObject.SetActive(false);
                        dontUpdateStep = false;
                        break;
                }
                break;

            case 2: // after the third green game pause
                switch (helpStep)
                {
                    case 5: //swipe 
                        Time.timeScale = startTimeScale;
                        helpStep = 6;
                        horizontalFillImage.color = horizontalStartColor;
                        dontUpdateStep = false;
                        break;

                    // Same failure rule for the flip: 9 of 45 steps leaves the bar at 0.2.
                    case 6: // player didn't swipe long
                        helpText.color = horizontalFailColor;
                        horizontalFillImage.color = horizontalFailColor;
                        dontRight = true;
                        horizontalFillImage.fillAmount = (float)timer / (float)maxFlipTime;
                        dontUpdateStep = true;

                        levelManager.currentLevelManager.firstFlipButton.gameObject.SetActive(false);
                        break;

                    case 7: // complete
                        Time.timeScale = startTimeScale;
                        helpStep = 8;
                        jumpHelperPage.SetActive(false);
                        // Step 8 has no FixedUpdate case and timing stays off, so the machine
                        // stops here.
                        dontUpdateStep = true;

                        levelManager.currentLevelManager.firstFlipButton.gameObject.SetActive(false);
                        break;
                }
                break;
        }
    }
    //-------------------------------------------------------------------------

    void FixedUpdate()
    {
        if (!dontUpdateStep)
        {
            switch (helpStep)
            {
                // helpStep and dontUpdateStep start at their defaults, so this runs from the first
                // step unless resetHelper was called. After 50 fixed steps the page appears and
                // setHelpStep(0) shows the press prompt.
                case 0: // wait for the first pause 
                    if (timer < 50)
                    {
                        timer++;
                    }
                    else
                    {
                        timer = 0;
                        helpStep = 1;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep = true;
                        setHelpStep(0);
                    }
                    break;

                case 2: // player has pressed the button, he must hold it to the end 
                    // Fills the bar one step at a time; at 115 steps the game pauses, asks for
                    // release and moves to step 3.
                    if (timer < maxPrepareJump)
                    {
                        timer++;
                        horizontalFillImage.fillAmount = (float)timer / (float)maxPrepareJump;
                    }
                    else
                    {
                        timer = 0;
                        // Freezing time also stops FixedUpdate, so nothing advances until
                        // setHelpStep(1) restores startTimeScale.
                        Time.timeScale = 0;
                        helpText.text = "Release to jump";
                        helpStep = 3;

                        horizontalFillImage.fillAmount = 1;
                        jumpHelperPageAnimator.Play("releaseButton");

                        dontUpdateStep = true;
                    }
                    break;

                // After the jump, 50 more fixed steps pass before the flip prompt appears with the
                // game paused and the flip button in place of the jump icon.
                case 4: // wait for the second pause 
                    if (timer < 50)
                    {
                        timer++;
                    }
                    else
                    {
                        timer = 0;
                        helpStep = 5;
                        Time.timeScale = 0;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep = true;

                        //change ui texts and icons
                        helpText.text = "Press and hold";
                        jumpButtonIcon.SetActive(false);
                        flipButtonIcon.SetActive(true);

                        //change buttons
                        levelManager.currentLevelManager.firstFlipButton.gameObject.SetActive(true);
                    }
                    break;

                // Same as step 2 but with the 45-step flip limit, leading to step 7.
                case 6: // player has swiped, he must to swipe up to the end 
                    if (timer < maxFlipTime)
                    {
                        timer++;
                        horizontalFillImage.fillAmount = (float)timer / (float)maxFlipTime;
                    }
                    else
                    {
                        timer = 0;
                        helpStep = 7;
                        Time.timeScale = 0;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep = true;

                        helpText.text = "Release to complete";
                        horizontalFillImage.fillAmount = 1;
                        jumpHelperPageAnimator.Play("releaseButton");
                    }
                    break;
            }
        }
    }
    //-------------------------------------------------------------------------

    public void completeTutorial()
    {
        // globalManager reads this key back as jumpHelpCompleted on the next start.
        PlayerPrefs.SetInt("jumpHelpCompleted", 1);
        jumpHelperPageAnimator.enabled = false;
        // Hides children 0, 1, 2, 4 and 5 of the page's first child, leaving child 3 and the text;
        // the indexes depend on the order of the page's hierarchy.
        RectTransform uiChilds = jumpHelperPage.GetComponent<RectTransform>().GetChild(0).GetComponent<RectTransform>();
        uiChilds.GetChild(0).gameObject.SetActive(false);
        uiChilds.GetChild(1).gameObject.SetActive(false);
        uiChilds.GetChild(2).gameObject.SetActive(false);
        uiChilds.GetChild(4).gameObject.SetActive(false);
        uiChilds.GetChild(5).gameObject.SetActive(false);

        // Keeps the text's vertical position but centres it horizontally.
        helpText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, helpText.GetComponent<RectTransform>().anchoredPosition.y);
        helpText.color = horizontalStartColor;
        helpText.text = "Tutorial completed. Enjoy the game";
        jumpHelperPage.SetActive(true);

        // goToMenu is called by name after 3 seconds, so the string must match the method below.
        Invoke("goToMenu", 3);
    }
    private void goToMenu()
    {
        // The null check skips the call if no level manager is current when the delay ends.
        if (levelManager.currentLevelManager != null) levelManager.currentLevelManager.home();
    }
}
