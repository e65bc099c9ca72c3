/*
 * Runs a gachapon draw in which a paid, pre-chosen character is hidden among random decoys, and
 * the others are dropped one at a time until only it remains. One button drives the draw through
 * RevealOrSink. The first press charges coins, builds the lineup and starts the ShowAllChars
 * coroutine, which spawns each character in turn; every later press sinks a random decoy. After
 * the shuffle, mChars, mCharInstances and mSunkFlags share indices, and mCharsLeft counts the
 * characters still standing, which Update mirrors on the dice button. When one character remains,
 * the winner is shown, saved and reported, and a bonus character may be granted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using UnityEngine.UI;

public class GachaponLogic : MonoBehaviour
{
    /// <summary>
    /// Centre of the row that ShowAllChars spawns characters along; only its x is offset per
    /// character.
    /// </summary>
    public Transform mSpawningPlace;
    /// <summary>
    /// Passed on to the SpinningScript that is added to the winning character.
    /// </summary>
    public float mYRotationDiff;
    public bool mActivated;
    public GameObject mPickedChar;
    public List<GameObject> mChars;
    public GameObject[] mCharInstances;
    /// <summary>
    /// Characters not yet sunk, the picked one included; SinkChar drops a character only while this
    /// is above 1, and Update picks the dice sprite from it.
    /// </summary>
    public int mCharsLeft;
    public GoToScript mGoto;
    /// <summary>
    /// Parallel to mChars after the shuffle; ShowAllChars sets the picked character's slot to true,
    /// so SinkChar's random search never drops it.
    /// </summary>
    public bool[] mSunkFlags;
    /// <summary>
    /// Index of the picked character in the shuffled mChars and mCharInstances, set once spawning
    /// has finished.
    /// </summary>
    private int mPickedIndex;
    public GameObject mParticleEffect;
    public CharactersEnabledSerializer mCES;
    public float mMoveSpeed;
    private GameObject mPickedInstance;
    /// <summary>
    /// Set once the winner is found; from then on, Update moves the winner toward a fixed point
    /// each frame.
    /// </summary>
    private bool mMayMove;
    /// <summary>
    /// False until the first press of the draw button; RevealOrSink uses it to tell the opening
    /// press from the sinking presses.
    /// </summary>
    public bool mUsing;
    public GameObject mUnlockPanelParent;
    public Sprite mRetry;
    public Sprite mNoRetry;

    [Header("ButtonPanel-Buttons")]
    public GameObject mPlayButton;

    public GameObject mShareButton;
    public GameObject mUnlockCharButton;
    public GameObject mRestartbutton;
    public GameObject mGoBackButton;

    [Header("Instructions")]
    public GameObject mInstructionPanel;

    [Header("Questionmarks")]
    public GameObject[] mQuestionmarks;

    /// <summary>
    /// Pause before each character is spawned, so the full reveal takes this value times the lineup
    /// size.
    /// </summary>
    public float mRevealWaitForSeconds;

    public GameObject mQuestionmarkParticle;

    [Header("Sounds")]
    public AudioSource mAudioSrc;

    public AudioMixerSnapshot mUnpaused;

    public AudioClip mMysterySound;
    public AudioClip[] mDropSounds;
    public AudioClip mRevealSound;

    /// <summary>
    /// Found by name through Resources.FindObjectsOfTypeAll, which also returns inactive objects,
    /// when the bonus character is granted.
    /// </summary>
    private GameObject mUnlockedCharacterPanel;

    [Header("Dice")]
    public Button mDiceButton;

    public Sprite mFourBlack;
    public Sprite mFourWhite;
    public Sprite mThreeBlack;
    public Sprite mThreeWhite;
    public Sprite mTwoBlack;
    public Sprite mTwoWhite;
    public Sprite mOneBlack;
    public Sprite mOneWhite;


    /// <summary>
    /// Handler for the single draw button: the first press starts the draw, and every later press
    /// sinks one character.
    /// </summary>
    public void RevealOrSink()
    {
        if (mUsing)
        {
            SinkChar();
        }
        else
        {
            UseGachaPon();
        }
    }

    /// <summary>
    /// Order matters here: ActivateGachapon must set mPickedChar before the decoys are requested,
    /// because the picked character's name is passed to GetRandomCharacters. mChars holds the
    /// picked character first and then the decoys, and mSunkFlags is sized to match. The dice
    /// starts on the four face, a count Update never sets itself, and the coroutine then spawns the
    /// lineup.
    /// </summary>
    public void UseGachaPon()
    {    
        mAudioSrc.clip = mMysterySound;
        mAudioSrc.Play();
        DisableInstruction();
        mUsing = true;
        ActivateGachapon();
        CharacterSelect.Instance.mRandomChars = CharacterSelect.Instance.GetRandomCharacters(CharacterSelect.Instance.mRandomCharsAmount, mPickedChar.GetComponent<PlayerBehaviour>().mName.ToString());
        mChars = new List<GameObject>();
        mChars.Add(mPickedChar);
        mChars.AddRange(CharacterSelect.Instance.mRandomChars);
        mCharsLeft = mChars.Count;
        mSunkFlags = new bool[mChars.Count];
        mGoBackButton.SetActive(false);

        mDiceButton.GetComponent<Image>().sprite = mFourBlack;
        SpriteState diceState = mDiceButton.spriteState;
        diceState.pressedSprite = mFourWhite;
        mDiceButton.spriteState = diceState;
   
        StartCoroutine(ShowAllChars());
    }

    private void DisableInstruction()
    {
        mInstructionPanel.SetActive(false);
    }

    /// <summary>
    /// Applies the stored settings and moves the mixer to its unpaused snapshot almost at once
    /// (0.01 s).
    /// </summary>
    public void Start()
    {
        Settings.Instance.UpdateSettings();
        mUnpaused.TransitionTo(.01f);       
    }


    /// <summary>
    /// Each frame, once the winner is known, it moves toward (0, -1, -5) at mMoveSpeed units per
    /// second. The dice shows one less than mCharsLeft, because the picked character cannot be
    /// sunk: with mCharsLeft at 4 the three face is shown. Any count other than 4, 3 or 2 leaves
    /// the sprite as it is.
    /// </summary>
    public void Update()
    {
        if (mMayMove && mPickedInstance)
        {
            mPickedInstance.transform.position = Vector3.MoveTowards(mPickedInstance.transform.position, new Vector3(0, -1, -5), mMoveSpeed * Time.deltaTime);
        }


        switch (mCharsLeft)
        {
            case 4:
                mDiceButton.GetComponent<Image>().sprite = mThreeBlack;
                SpriteState threeState = mDiceButton.spriteState;
                threeState.pressedSprite = mThreeWhite;
                mDiceButton.spriteState = threeState;
                break;

            case 3:
                mDiceButton.GetComponent<Image>().sprite = mTwoBlack;
                SpriteState twoState = mDiceButton.spriteState;
                twoState.pressedSprite = mTwoWhite;
                mDiceButton.spriteState = twoState;
                break;

            case 2:
                mDiceButton.GetComponent<Image>().sprite = mOneBlack;
                SpriteState oneState = mDiceButton.spriteState;
                oneState.pressedSprite = mOneWhite;
                mDiceButton.spriteState = oneState;
                break;


        }
    }
    /// <summary>
    /// Starts play with the most recently unlocked character, recording Shop as the scene play was
    /// started from.
    /// </summary>
    public void GoToDirectPlay()
    {
        CharacterSelect.Instance.CharacterIndex = CharacterSelect.Instance.mNewesUnlockedChar;
        SceneState.Instance.PreviousScene = "Shop";
        mGoto.GoToScene1(false);
    }

    public void SinkChar()
    {
        // With mCharsLeft above 1, at least one unflagged slot exists besides the picked one, so
        // the retry loop below always ends. At 1 or below, a press starts play instead.
        if (mCharsLeft > 1)
        {
            int index = UnityEngine.Random.Range(0, mChars.Count);
            while (mSunkFlags[index] == true)
            {
                index = UnityEngine.Random.Range(0, mChars.Count);
            }
            // Flagging the slot first keeps later presses from choosing it again.
            mSunkFlags[index] = true;
            mCharInstances[index].GetComponent<JumpingScript>().enabled = false;
            // Setting the constraints to FreezeRotation frees the position, so gravity can pull
            // the character down while it still cannot rotate.
            mCharInstances[index].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            mCharInstances[index].GetComponent<Rigidbody>().useGravity = true;
            int dropSoundIndex = UnityEngine.Random.Range(0, mDropSounds.Length);
            mAudioSrc.clip = mDropSounds[dropSoundIndex];
            mAudioSrc.Play();
            mCharsLeft--;
            // Only the picked character remains: it is found, set spinning, given particles and
            // moved, and the result buttons are shown.
            if (mCharsLeft == 1)
            {
                
                for (int i = 0; i < mCharInstances.Length; i++)
                {
                    // Matches by mName rather than by mPickedIndex, so every instance with the
                    // picked name gets a SpinningScript.
                    if (mCharInstances[i] && mCharInstances[i].GetComponent<PlayerBehaviour>().mName == mPickedChar.GetComponent<PlayerBehaviour>().mName)
                    {
                        mPickedInstance = mCharInstances[i];
                        mPickedInstance.AddComponent<SpinningScript>().mYDiff = mYRotationDiff;
                    }    
                }
                // Spawned 3.5 units above the winner and parented to it, so the effect follows the
                // winner as Update moves it.
                GameObject particles = Instantiate(mParticleEffect, mCharInstances[mPickedIndex].transform.position + new Vector3(0f, 3.5f, 0f), mParticleEffect.transform.rotation);              
                particles.transform.parent = mPickedInstance.transform;
                mMayMove = true;
                mPlayButton.SetActive(true);
                string charName;
                // NameDict maps a character name to a localization key; a name without an entry is
                // shown as it is.
                if (!ConstantStrings.NameDict.TryGetValue(mCharInstances[mPickedIndex].GetComponent<PlayerBehaviour>().mName.ToString(), out charName))
                    charName = mCharInstances[mPickedIndex].GetComponent<PlayerBehaviour>().mName.ToString();
                else
                    charName = LanguageManager.Instance.GetTextValue(charName);
                ToastMsg.ShowToastMsg(charName + LanguageManager.Instance.GetTextValue("Unlocked"), 2000);
                mCES.Serialize();
                mShareButton.SetActive(true);
                mUnlockPanelParent.SetActive(true);
                mUnlockCharButton.SetActive(false);
                mGoBackButton.SetActive(true);
                // When the retry button is assigned, it is always shown. It shows mRetry and is
                // usable only if the coins cover another draw; otherwise it shows mNoRetry and
                // cannot be pressed.
                if (mRestartbutton)
                {

                    if (Points.Instance.Coins >= Points.Instance.mGachaponCost)
                    {
                        mRestartbutton.SetActive(true);
                        mRestartbutton.GetComponent<Image>().sprite = mRetry;
                        mRestartbutton.GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        mRestartbutton.SetActive(true);
                        mRestartbutton.GetComponent<Image>().sprite = mNoRetry;
                        mRestartbutton.GetComponent<Button>().interactable = false;
                    }
                }
                // This counts unlocked characters. Once 25 or more are unlocked,
                // the hidden QuestionMark character is granted as a bonus.
                int unlockedCount = 0;
                for (int i = 0; i < CharacterSelect.Instance.mCharactersAvailable.Length; i++)
                {
                    if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked)
                    {
                        unlockedCount++;
                    }
                }

                if (unlockedCount >= 25)
                {
                    // Stops at the first QuestionMark entry whether or not it is already unlocked,
                    // so the grant below runs only while that character is still locked.
                    for (int i = 0; i < CharacterSelect.Instance.mCharactersAvailable.Length; i++)
                    {
                        if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName == CharacterNames.QuestionMark)
                        {
                            if (!CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked)
                            {
                                CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked = true;
                                string questionMarkName = string.Empty;
                                if (!ConstantStrings.NameDict.TryGetValue(CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString(), out questionMarkName))
                                    questionMarkName = CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString();
                                else
                                    questionMarkName = LanguageManager.Instance.GetTextValue(questionMarkName);
                               
                                // Stored under the character name followed by Unlocked, as 1,
                                // since mUnlocked was set just above.
                                PlayerPrefs.SetInt(CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName + "Unlocked", CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked ? 1 : 0);
                                CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mHidden = false;
                                ToastMsg.ShowToastMsg(CharacterNames.QuestionMark + LanguageManager.Instance.GetTextValue("Unlocked"), 2000);
                                // Shows the granted character at the object tagged as its spawn
                                // place, with its position frozen and spinning continuously.
                                GameObject placeHolder = GameObject.FindGameObjectWithTag("TestPlayerSpawnPlaceEmpty");
                                GameObject unlockedChar = Instantiate(CharacterSelect.Instance.mCharactersAvailable[i], placeHolder.transform.position, placeHolder.transform.rotation);
                                unlockedChar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                                unlockedChar.AddComponent<SpinningScript>().mYDiff = 1f;
                                unlockedChar.GetComponent<SpinningScript>().mSpinAlways = true;
                                // Every Transform named UnlockedCharacterPanel, active or not, is
                                // shown, registered as the open dialog with a close action that
                                // hides it, and given the localized unlock text.
                                UnityEngine.Object[] allTransforms = Resources.FindObjectsOfTypeAll(typeof(Transform));
                                foreach (UnityEngine.Object candidate in allTransforms)
                                {
                                    if (candidate.name.Equals("UnlockedCharacterPanel"))
                                    {
                                        mUnlockedCharacterPanel = ((Transform)candidate).gameObject;
                                        mUnlockedCharacterPanel.SetActive(true);
                                        CurrentOpenDialog.Instance.SetOpenDialog(mUnlockedCharacterPanel, () => mUnlockedCharacterPanel.SetActive(false));
                                        string panelCharName = string.Empty;
                                        if (!ConstantStrings.NameDict.TryGetValue(CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString(), out panelCharName))
                                            panelCharName = CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mName.ToString();
                                        else
                                            panelCharName = LanguageManager.Instance.GetTextValue(panelCharName);
                                        ((Transform)candidate).gameObject.GetComponentInChildren<Text>().text = LanguageManager.Instance.GetTextValue("YouUnlocked") + panelCharName + " !";
                                    }
                                }
                                // Records the granted character's index in the list of available
                                // characters.
                                CharacterSelect.Instance.mUnlockedCharIndex = i;
                            }
                            break;
                        }
                    }
                }
                // Counted again here, leaving out random entries, so this analytics figure can
                // differ from unlockedCount above, which includes them.
                int totalUnlocked = 0;
                for (int i = 0; i < CharacterSelect.Instance.mCharactersAvailable.Length; i++)
                {
                    if (CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mUnlocked && !CharacterSelect.Instance.mCharactersAvailable[i].GetComponent<PlayerBehaviour>().mRandom)
                    {
                        totalUnlocked++;
                    }
                }

                Analytics.CustomEvent("NumberOfUnlockedChars", new Dictionary<string, object>
                {
                    { "Number", totalUnlocked },
                });
            }
        }
        else
        {
            // Reached when a press arrives with one character or fewer left, which is after the
            // result is shown; it does the same as GoToDirectPlay.
            CharacterSelect.Instance.CharacterIndex = CharacterSelect.Instance.mNewesUnlockedChar;
            SceneState.Instance.PreviousScene = "Shop";
            mGoto.GoToScene1(false);
        }
    }


    public void ActivateGachapon()
    {
        // Charges the cost and picks the prize only if mActivated is false and the coins cover the
        // cost; otherwise mPickedChar keeps whatever it already held.
        if (!mActivated && Points.Instance.Coins >= Points.Instance.mGachaponCost)
        {
            Points.Instance.AddCoins(-Points.Instance.mGachaponCost);
            mPickedChar = CharacterSelect.Instance.UnlockRandomBasedOnProbabilityChar();
            // The Play Games event and achievement progress are reported only for a signed-in
            // user, and the achievement callback ignores its result.
            if (Social.localUser.authenticated)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
                    "YOUR_COINS_USED_EVENT_ID", System.Convert.ToUInt32(Points.Instance.mGachaponCost));
                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
                    "YOUR_ACHIEVEMENT_ID", 1, (bool suc) => { });
            }
        }
    }

    /// <summary>
    /// Spawns the lineup one character at a time with the buttons disabled, then marks the picked
    /// slot and enables the buttons again.
    /// </summary>
    private IEnumerator ShowAllChars()
    {
        mUnlockCharButton.GetComponent<Button>().interactable = false;
        mDiceButton.interactable = false;
        Color diceColor = mDiceButton.GetComponent<Image>().color;
        // Alpha drops to 80% while spawning and is multiplied by 1.25 at the end, which brings it
        // back to its starting value (0.8 × 1.25 = 1).
        mDiceButton.GetComponent<Image>().color = new Color(diceColor.r, diceColor.g, diceColor.b, diceColor.a * 0.8f);

        mCharInstances = new GameObject[mChars.Count];
        // The shuffle puts the picked character in a random slot; every index-based array follows
        // this order of mChars from here on.
        mChars.Shuffle();
        int spawnOffset = 0;
        // Offsets run from -2 to 2 for the first five characters, centring the row; any later
        // index keeps the offset 2.
        for (int i = 0; i < mChars.Count; i++)
        {
            if (i == 0)
            {
                spawnOffset = -2;
            }
            else if (i == 1)
            {
                spawnOffset = -1;
            }
            else if (i == 2)
            {
                spawnOffset = 0;
            }
            else if (i == 3)
            {
                spawnOffset = 1;
            }
            else if (i == 4)
            {
                spawnOffset = 2;
            }

            yield return new WaitForSeconds(mRevealWaitForSeconds);
            mAudioSrc.clip = mRevealSound;
            mAudioSrc.Play();
            // Spacing scales with the screen aspect ratio: at 16:9 each step is 1.68 × 1.78 ≈ 2.99
            // units, so the outer characters sit about 5.97 units from the centre. Gravity is
            // turned off, so each character floats until it is sunk.
            mCharInstances[i] = Instantiate(mChars.ElementAt(i), new Vector3(mSpawningPlace.position.x + 1.68f * ((float)Screen.width / Screen.height) * spawnOffset, mSpawningPlace.position.y, mSpawningPlace.position.z), Quaternion.Euler(new Vector3(0f, 90f, 0f)));
            mCharInstances[i].GetComponent<Rigidbody>().useGravity = false;
            // Fades out the question mark in slot i, so mQuestionmarks needs at least as many
            // entries as the lineup.
            Color questionmarkColor = mQuestionmarks[i].GetComponentInChildren<Image>().color;
            mQuestionmarks[i].GetComponentInChildren<Image>().color = new Color(questionmarkColor.r, questionmarkColor.g, questionmarkColor.b, 0f);
            Instantiate(mQuestionmarkParticle, mCharInstances[i].transform.position + new Vector3(0, 1f, -0.5f), Quaternion.identity);
          
       
            // When an idle animation is set, it goes on layer 1, is limited to the mixing
            // transforms that are set, and is played at normal speed.
            if (mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation)
            {
                mCharInstances[i].GetComponent<JumpingScript>().mAnimation[mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation.name].layer = 1;
                if (mCharInstances[i].GetComponent<JumpingScript>().mMixingPlace != null)
                {
                    mCharInstances[i].GetComponent<JumpingScript>().mAnimation[mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation.name].AddMixingTransform(mCharInstances[i].GetComponent<JumpingScript>().mMixingPlace);
                }
                if (mCharInstances[i].GetComponent<JumpingScript>().mMixingPlace2 != null)
                {
                    mCharInstances[i].GetComponent<JumpingScript>().mAnimation[mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation.name].AddMixingTransform(mCharInstances[i].GetComponent<JumpingScript>().mMixingPlace2);
                }
                mCharInstances[i].GetComponent<JumpingScript>().mAnimation[mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation.name].speed = 1;
                mCharInstances[i].GetComponent<Animation>().Play(mCharInstances[i].GetComponent<JumpingScript>().mIdleAnimation.name);
            }
        }

        for (int i = 0; i < mChars.Count; i++)
        {
            // Compares references against the prefab; the matching slot is flagged as sunk so it
            // can never be dropped, and its index is kept in mPickedIndex.
            if (mChars[i] == mPickedChar)
            {
                mSunkFlags[i] = true;
                mPickedIndex = i;
            }            
        }
        mUnlockCharButton.GetComponent<Button>().interactable = true;
        mDiceButton.interactable = true;
        Color currentColor = mDiceButton.GetComponent<Image>().color;
        mDiceButton.GetComponent<Image>().color = new Color(currentColor.r, currentColor.g, currentColor.b, currentColor.a * 1.25f);
    }
}
