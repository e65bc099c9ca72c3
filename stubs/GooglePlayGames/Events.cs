// Sign-in service stand-in for GooglePlayGames: the events client, keeping a total per event id.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	public class EventsClient
	{
		public Dictionary<string, ulong> Totals { get; } = new Dictionary<string, ulong>();

		public void IncrementEvent(string eventId, uint stepsToIncrement)
		{
			ulong total;
			Totals.TryGetValue(eventId, out total);
			Totals[eventId] = total + stepsToIncrement;
			Console.Out.WriteLine("play games: event " + eventId + " = " + Totals[eventId]);
		}
	}
}
