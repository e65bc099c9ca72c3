/*
 * Key that pairs a game state with an FSM event, with value equality so two instances of the same
 * pair match as dictionary keys.
 */
using UnityEngine;

internal class StateTransition
{
	readonly GameState mCurrentState;
	readonly FSMEvent mEvent;
	
	public StateTransition(GameState currentState, FSMEvent fsmEvent)
	{
		mCurrentState = currentState;
		mEvent = fsmEvent;
	}
	
	public override int GetHashCode()
	{
		// Both parts use the same factor 31, so swapping the state and event codes gives the same
		// hash; Equals still tells the two apart.
		return 17 + 31 * mCurrentState.GetHashCode() + 31 * mEvent.GetHashCode();
	}
	
	public override bool Equals(object obj)
	{
		StateTransition other = obj as StateTransition;
		return other != null && this.mCurrentState == other.mCurrentState && this.mEvent == other.mEvent;
	}
}
