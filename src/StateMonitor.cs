/*
 * Writes the FSM's current state name into a Text every frame, and uses this object's Text if none
 * is assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class StateMonitor : MonoBehaviour
{
    public Text Text;

    void Start()
    {
        if (null == Text)
        {
            Text = GetComponent<Text>();
        }
    }
    
    void Update()
    {
        Text.text = FSM.Instance.CurrentState.ToString();
    }
}
