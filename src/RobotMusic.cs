/*
 * Set stops the music and restarts it with the robot track when the active character is Roboter,
 * and with the normal track otherwise, including when no character is active.
 */
using UnityEngine;

public class RobotMusic : MonoBehaviour
{
    public AudioSource mAudioSource;
    public AudioClip mRobotMusic;
    public AudioClip mNormalMusic;
    public void Set()
    {
        if (CharacterSelect.Instance.mActiveMonsterInstance
            && CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>().mName == CharacterNames.Roboter)
        {
            mAudioSource.Stop();
            mAudioSource.clip = mRobotMusic;
            mAudioSource.Play();
        }
        else
        {
            mAudioSource.Stop();
            mAudioSource.clip = mNormalMusic;
            mAudioSource.Play();
        }
    }
}
