/*
 * Stands in for the analytics services inside the editor by writing each event to the Unity
 * console instead of sending it. The public SendEvent checks the event's runtime type and casts
 * it, so overload resolution picks one private formatter. Each formatter builds its text, logs it
 * once and returns true.
 */
using System;
using System.Collections.Generic;
using Zaltanix.Core.Analytics.Events;
using Zaltanix.Core.Game.Analytics.Events;
using Zaltanix.Core.Game.Utils.ExtensionMethods;

namespace Zaltanix.Core.Analytics
{
    public class EditorAnalyticsProvider : IAnalyticsProvider
    {
        public void Initialize()
        {
        }

        public void SetUserId(string userId)
        {
        }

        public void SetCurrencyCode(string currencyCode)
        {
        }

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public bool SendEvent(IEvent analyticsEvent)
		{
			// The checks run in this order and the first match wins. An event of none of these six
			// types, or null, falls through to false.
			if (analyticsEvent is DesignEvent)
				return SendEvent((DesignEvent)analyticsEvent);

			if (analyticsEvent is ResourceEvent)
				return SendEvent((ResourceEvent)analyticsEvent);

			if (analyticsEvent is ErrorEvent)
				return SendEvent((ErrorEvent)analyticsEvent);

			if (analyticsEvent is BusinessEvent)
				return SendEvent((BusinessEvent)analyticsEvent);

			if (analyticsEvent is ProgressEvent)
				return SendEvent((ProgressEvent)analyticsEvent);

			if (analyticsEvent is MilestoneEvent)
				return SendEvent((MilestoneEvent)analyticsEvent);

			return false;
		}

		private bool SendEvent(MilestoneEvent milestoneEvent)
		{
			global::Debug.Log($"#Analytics# Milestone -> {milestoneEvent.id}");

			return true;
		}

		private bool SendEvent(DesignEvent designEvent)
		{
			string logText;
			if (designEvent.Categories != null)
			{
				// The categories are rendered with the "/" separator and followed by the name, so
				// categories Boosters and BUS with the name Shown log as a path ending in /Shown.
				logText = $"#Analytics#Design -> {designEvent.Categories.ToReadableString("/")}/{designEvent.Name}";
			}
			else
			{
				logText = $"#Analytics#Design -> {designEvent.Name}";
			}

			if (designEvent.Parameters != null)
			{
				foreach (KeyValuePair<string, string> kvp in designEvent.Parameters)
				{
					// Each parameter is added on its own line, as key:value, after the header.
					logText = $"{logText}\n{kvp.Key}:{kvp.Value}";
				}
			}

			if (designEvent.Value != null)
			{
				logText = $"{logText}\n{designEvent.Value}";
			}

			global::Debug.Log(logText);

			return true;
		}

		private bool SendEvent(ResourceEvent resourceEvent)
		{
			// Source is logged as a gain with "+", and every other operation type is logged as a
			// spend with "-". Five units from a source show as +5.
			string operationType = resourceEvent.OperationType == ResourceEvent.EType.Source ? "+" : "-";

			global::Debug.Log($"#Analytics#Resource -> {operationType}{resourceEvent.ResourceAmount} {resourceEvent.ResourceType} in {resourceEvent.ItemId} ({resourceEvent.ItemType})");

			return true;
		}

		private bool SendEvent(ErrorEvent errorEvent)
		{
			// Uses LogError so that error events stand out in the console.
			global::Debug.LogError($"#Analytics#Error -> {errorEvent.Name}: {errorEvent.Message}");

			return true;
		}

		private bool SendEvent(BusinessEvent businessEvent)
		{
			global::Debug.Log($"#Analytics#Business -> Purchased {businessEvent.ItemId} ({businessEvent.ItemType}) for {businessEvent.PriceString} ");

			return true;
		}

		private bool SendEvent(ProgressEvent progressEvent)
		{
			string logText = $"#Analytics#Progress -> {progressEvent.status} - {progressEvent.world}";

			// The level and the phase are added to the path only when their flags say they are
			// present.
			if (progressEvent.HasLevel)
				logText += $"/{progressEvent.level}";

			if (progressEvent.HasPhase)
				logText += $"/{progressEvent.phase}";

			// N0 groups thousands and drops decimals, so 12345 prints as 12,345 in a culture that
			// uses commas.
			logText += $" with score {progressEvent.score.ToString("N0")}";

			global::Debug.Log(logText);

			return true;
		}
	}
}
