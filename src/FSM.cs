/*
 * Holds one game state and changes it only through TriggerEvent, which looks the (current state,
 * event) pair up in a fixed table and records the state it left. One instance is made lazily by
 * Instance and shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game state machine, created on first use and starting paused. An event that has no transition
/// from the current state leaves the state as it is.
/// </summary>
public class FSM
{
	private static FSM mInstance;
	public static FSM Instance {
		get {
			if (mInstance == null)
			{
				mInstance = new FSM();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Dead has no stumble, die or revive entry and Pause only resume, so e.g. revive while Dead
	/// just logs a warning.
	/// </summary>
	private readonly Dictionary<StateTransition, GameState> mTransitions = new Dictionary<StateTransition, GameState>
	{
		{ new StateTransition(GameState.Pause, FSMEvent.resume), GameState.Playing },
		{ new StateTransition(GameState.Playing, FSMEvent.paused), GameState.Pause },
		{ new StateTransition(GameState.Playing, FSMEvent.stumble), GameState.Revivable },
		{ new StateTransition(GameState.Revivable, FSMEvent.revive), GameState.Playing },
		{ new StateTransition(GameState.Revivable, FSMEvent.die), GameState.Dead },
		{ new StateTransition(GameState.Revivable, FSMEvent.resume), GameState.Playing },
		{ new StateTransition(GameState.Revivable, FSMEvent.paused), GameState.Pause },
		{ new StateTransition(GameState.Dead, FSMEvent.paused), GameState.Pause },
		{ new StateTransition(GameState.Dead, FSMEvent.resume), GameState.Playing }
	};

	private GameState mCurrentState = GameState.Pause;
	public GameState CurrentState {
		get {
			return mCurrentState;
		}
	}

	private GameState mPreviousState;
	public GameState PreviousState {
		get {
			return mPreviousState;
		}
	}

	public void TriggerEvent(FSMEvent fsmEvent)
	{
		GameState next;
		// Example: in Revivable, die gives Dead and PreviousState becomes Revivable; a second die
		// finds no pair, so both stay.
		if (mTransitions.TryGetValue(new StateTransition(mCurrentState, fsmEvent), out next))
		{
			mPreviousState = mCurrentState;
			mCurrentState = next;
		}
		else
		{
			Debug.LogWarning("FSM: no transition from " + mCurrentState + " on " + fsmEvent);
		}
	}
}
