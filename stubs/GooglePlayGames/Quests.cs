// Sign-in service stand-in for GooglePlayGames: the (old) quests client. Its UI hands the callback
// what a test set with SetUiResult (nothing by default); Accept and ClaimMilestone
// answer Success.
using System;

namespace GooglePlayGames.BasicApi.Quests
{
	public enum QuestUiResult { UserRequestsQuestAcceptance, UserRequestsMilestoneClaiming }
	public enum QuestAcceptStatus { Success }
	public enum QuestClaimMilestoneStatus { Success }

	public interface IQuest
	{
		string Name { get; }
		IQuestMilestone Milestone { get; }
	}

	public interface IQuestMilestone
	{
		byte[] CompletionRewardData { get; }
	}

	public class QuestsClient
	{
		class Quest : IQuest
		{
			public string Name { get; set; }
			public IQuestMilestone Milestone { get; set; }
		}

		class Milestone : IQuestMilestone
		{
			public Quest mQuest;
			public byte[] CompletionRewardData { get; set; }
		}

		bool mHasResult;
		QuestUiResult mResult;
		Quest mQuest;

		// Host/test API: the next ShowAllQuestsUI hands this result, a quest with this name and its
		// milestone with this reward data (e.g. UTF-8 JSON {"coins":50}) to its callback, once.
		public void SetUiResult(QuestUiResult result, string questName, byte[] milestoneRewardData)
		{
			mHasResult = true;
			mResult = result;
			mQuest = new Quest { Name = questName };
			mQuest.Milestone = new Milestone { mQuest = mQuest, CompletionRewardData = milestoneRewardData };
		}

		public void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback)
		{
			Console.Out.WriteLine("play games: quests ui");
			if (!mHasResult)
				return;
			mHasResult = false;
			callback(mResult, mQuest, mQuest.Milestone);
		}

		public void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback)
		{
			Console.Out.WriteLine("play games: quest accepted " + quest.Name);
			callback(QuestAcceptStatus.Success, quest);
		}

		public void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback)
		{
			IQuest quest = ((Milestone) milestone).mQuest;
			Console.Out.WriteLine("play games: milestone claimed " + quest.Name);
			callback(QuestClaimMilestoneStatus.Success, quest, milestone);
		}
	}
}
