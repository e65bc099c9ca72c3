/*
 * Runs the free-gift pick. The first press draws a weighted random prize among the characters,
 * stores the next gift time, reschedules the reminder and logs an analytics event. Each later
 * press drops one other character until only the prize is left. At that point the prize glides
 * forward, its coin value is added with a toast and a matching particle burst, and the back button
 * appears. A further press loads the game scene. mSunkFlags and mCharsLeft carry the state between
 * presses.
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using System.Globalization;
public class SpawnFreeGifts : MonoBehaviour
{
    public Transform mSpawningPlace;
    public bool mActivated;
    public List<GameObject> mChars;

    public int mCharsLeft;
    public GoToScript mGoto;

    public bool[] mSunkFlags;

    private int mPickedIndex;

    public GameObject mParticleEffect;

    public float mMoveSpeed;

    GameObject mPickedInstance;

    bool mMayMove;
    public bool mUsing;

    public CoinParticles mCoinParticles;


    [Header("ButtonPanel-Buttons")]
    public GameObject mPlayButton;
    public GameObject mUnlockCharButton;
    public GameObject mGoBackButton;

  
    [Header("Instructions")]
    public GameObject mInstructionPanel;

    [Tooltip("Time in seconds")]
    public float mTimeDiff;

    [Header("Sounds")]
    public AudioSource mAudioSrc;
    public AudioMixerSnapshot mUnpaused;
    public AudioClip[] mDropSounds;

    // Use this for initialization
    public void Start()
    {
        // Startup prepares notifications, re-applies saved settings and moves the mixer to the
        // unpaused snapshot over 0.01 seconds.
        UTNotifications.Manager.Instance.Initialize(false, 0, false);
        Settings.Instance.UpdateSettings();
        mUnpaused.TransitionTo(.01f);
    }

    /// <summary>
    /// The first press draws the prize. mUsing stays true afterwards, so every later press sinks
    /// one more character.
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

    public void UseGachaPon()
    {
        DisableInstruction();

        mUsing = true;

        // Random.Range with ints excludes the upper bound, so rand is 0 to 99. Values 0-27 pick 0,
        // 28-55 pick 1 and 56-83 pick 2 (28% each), 84-94 pick 3 (11%) and 95-99 pick 4 (5%).
        // mChars therefore needs at least five entries.
        int rand = Random.Range(0, 100);

        if (rand < 28)
        {
            mPickedIndex = 0;
        }
        else if (rand < 56)
        {
            mPickedIndex = 1;
        }
        else if (rand < 84)
        {
            mPickedIndex = 2;
        }
        else if (rand < 95)
        {
            mPickedIndex = 3;
        }
        else
        {
            mPickedIndex = 4;
        }


        mCharsLeft = mChars.Count;
        // Flagging the prize as sunk up front keeps SinkChar from ever dropping it. mCharsLeft
        // still counts the prize, so it alone remains when the count reaches 1.
        mSunkFlags = new bool[mChars.Count];
        mSunkFlags[mPickedIndex] = true;

        mPickedInstance = mChars[mPickedIndex];
        mGoBackButton.SetActive(false);
        // This writes the key that ShowFreeGift reads in Start, so the next gift unlocks mTimeDiff
        // seconds from now.
        PlayerPrefs.SetString("mNextFreeGift", System.DateTime.Now.AddSeconds(mTimeDiff).ToString(CultureInfo.InvariantCulture));

        if(PlayerPrefs.GetInt("ShowNotifications",1)==1)
        {
            // Id 2 is the same reminder ShowFreeGift schedules on first run, so cancelling it
            // first replaces that reminder. With mTimeDiff 3600, the new reminder fires at +3600 s
            // and then repeats every 1800 s.
            UTNotifications.Manager.Instance.CancelNotification(2);
            UTNotifications.Manager.Instance.ScheduleNotificationRepeating(
                System.DateTime.Now.AddSeconds(mTimeDiff), (Mathf.CeilToInt(mTimeDiff / 2)),
                 LanguageManager.Instance.GetTextValue("Notification.FreeGiftTitle"),
                 LanguageManager.Instance.GetTextValue("Notification.FreeGiftText"), 2, null, "freegift");
        }

        Analytics.CustomEvent("FreeGiftRedeemed", new Dictionary<string, object>
      {
         { "redeemed", 1 }
      });

    }

    void DisableInstruction()
    {
        mInstructionPanel.SetActive(false);
    }

    // Update is called once per frame
    public void Update()
    {
        // mMayMove is set only once the prize is the last character left. The prize then slides
        // toward (0, 0, -5) at mMoveSpeed units per second.
        if (mMayMove && mPickedInstance)
        {
            mPickedInstance.transform.position = Vector3.MoveTowards(mPickedInstance.transform.position, new Vector3(0, 0, -5), mMoveSpeed * Time.deltaTime);
        }
    }


    public void GoToDirectPlay()
    {
        SceneState.Instance.PreviousScene = "Shop";
        mGoto.GoToScene1(false);
    }

    public void SinkChar()
    {
        if (mCharsLeft > 1)
        {

            int sinkIndex = Random.Range(0, mChars.Count);

            // The loop ends because, while mCharsLeft is above 1, at least one index is still
            // unflagged. The retries are random, so the last few draws may loop several times.
            while (mSunkFlags[sinkIndex])
            {
                sinkIndex = Random.Range(0, mChars.Count);
            }

            mSunkFlags[sinkIndex] = true;

            // Freezing only rotation releases the position, so with gravity on the character falls
            // away.
            mChars[sinkIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            mChars[sinkIndex].GetComponent<Rigidbody>().useGravity = true;

            int dropSoundIndex = Random.Range(0, mDropSounds.Length);
            mAudioSrc.clip = mDropSounds[dropSoundIndex];
            mAudioSrc.Play();
            mCharsLeft--;

            if (mCharsLeft == 1)
            {
                if (mParticleEffect)
                {
                    GameObject particles = Instantiate(mParticleEffect, mChars[mPickedIndex].transform.position + new Vector3(0, 3.5f, 0), mParticleEffect.transform.rotation);
                    particles.transform.parent = mPickedInstance.transform;
                }
                mMayMove = true;


                mPlayButton.SetActive(true);
                // The coin value comes from the prize's CoinGift component. The values 25, 35, 50,
                // 85 and 130 each get their own particle burst, any other value gets none, and
                // each burst is destroyed after 10 seconds.
                Points.Instance.AddCoins(mChars[mPickedIndex].GetComponent<CoinGift>().mValue);
                string coinText = mChars[mPickedIndex].GetComponent<CoinGift>().mValue.ToString();
                ToastMsg.ShowToastMsg(coinText + LanguageManager.Instance.GetTextValue(ConstantStrings.CoinsReceived), 2000);

                if (mChars[mPickedIndex].GetComponent<CoinGift>().mValue == 25)
                {
                    GameObject coinParticle = Instantiate(mCoinParticles.m25Particle, new Vector3(Camera.main.transform.position.x, -2.5f, 0) + mCoinParticles.m25Particle.transform.position, mCoinParticles.m25Particle.transform.rotation);
                    Destroy(coinParticle, 10f);
                }
                else if (mChars[mPickedIndex].GetComponent<CoinGift>().mValue == 35)
                {
                    GameObject coinParticle = Instantiate(mCoinParticles.m35Particle, new Vector3(Camera.main.transform.position.x, -2.5f, 0) + mCoinParticles.m35Particle.transform.position, mCoinParticles.m35Particle.transform.rotation);
                    Destroy(coinParticle, 10f);
                }
                else if (mChars[mPickedIndex].GetComponent<CoinGift>().mValue == 50)
                {
                    GameObject coinParticle = Instantiate(mCoinParticles.m50Particle, new Vector3(Camera.main.transform.position.x, -2.5f, 0) + mCoinParticles.m50Particle.transform.position, mCoinParticles.m50Particle.transform.rotation);
                    Destroy(coinParticle, 10f);
                }
                else if (mChars[mPickedIndex].GetComponent<CoinGift>().mValue == 85)
                {
                    GameObject coinParticle = Instantiate(mCoinParticles.m85Particle, new Vector3(Camera.main.transform.position.x, -2.5f, 0) + mCoinParticles.m85Particle.transform.position, mCoinParticles.m85Particle.transform.rotation);
                    Destroy(coinParticle, 10f);
                }
                else if (mChars[mPickedIndex].GetComponent<CoinGift>().mValue == 130)
                {
                    GameObject coinParticle = Instantiate(mCoinParticles.m130Particle, new Vector3(Camera.main.transform.position.x, -2.5f, 0) + mCoinParticles.m130Particle.transform.position, mCoinParticles.m130Particle.transform.rotation);
                    Destroy(coinParticle, 10f);
                }

                mUnlockCharButton.SetActive(false);
                mGoBackButton.SetActive(true);
            }
        }
        else
        {
            SceneState.Instance.PreviousScene = "Shop";
            mGoto.GoToScene1(false);
        }
    }
}
