// Sign-in service stand-in for GooglePlayGames: the events client, keeping a total per event id.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	public class EventsClient
	{
		readonly Dictionary<string, ulong> mTotals = new Dictionary<string, ulong>();

		public void IncrementEvent(string eventId, uint stepsToIncrement)
		{
			ulong total;
			mTotals.TryGetValue(eventId, out total);
			mTotals[eventId] = total + stepsToIncrement;
			Console.Out.WriteLine("play games: event " + eventId + " = " + mTotals[eventId]);
		}
	}
}
