/*
 * Counts early wave calls in cumulative one-second buckets. Slot i holds the calls made within i
 * seconds of the button appearing, up to 30. The wave-button subscription is made once in the
 * first LateUpdate, after which the component disables itself. At game end it sends every non-zero
 * slot with its seconds as the key, and sends slot 30 again with key -1. Then all slots are reset.
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdaterEarlyCall : MonoBehaviour
    {
        private const int MaxWithin = 30;

        private int[] earlyCallsCount = new int[MaxWithin + 1];
        private IQuestUpdater questUpdater;

        public void Awake()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
        }

        private void Instance_OnEndGameEvent()
        {
            UpdateQuest();
        }

        public void LateUpdate()
        {
            // The quest updater is cached here rather than in Awake. The
            // InMapStartWaveButtonsManager must exist by the first LateUpdate.
            questUpdater = ApplicationEntry.Instance.Service.QuestUpdater;
            InMapStartWaveButtonsManager buttons = FindObjectOfType<InMapStartWaveButtonsManager>();
            buttons.OnEarlyCall += InMapStartWaveButtonsManager_OnEarlyCall;
            enabled = false;
        }

        private void InMapStartWaveButtonsManager_OnEarlyCall(float secondFromAppear, float totalSecond)
        {
            // Casting truncates, so 7.8 seconds counts as 7; 30.9 counts as 30, while 31 or more
            // is ignored.
            int withIn = (int)secondFromAppear;
            if (withIn > MaxWithin)
            {
                return;
            }

            // Every slot from withIn up to 30 is incremented. For example, calls at 2.4 s and 10.0
            // s leave slots 2–9 at 1 and slots 10–30 at 2.
            for (int i = withIn; i <= MaxWithin; i++)
            {
                earlyCallsCount[i]++;
            }
        }

        private void UpdateQuest()
        {
            for (int i = 0; i <= MaxWithin; i++)
            {
                int count = earlyCallsCount[i];
                if (count > 0)
                {
                    // With the example above, this sends (2,1) through (9,1) and then (10,2)
                    // through (30,2).
                    questUpdater.UpdateCriterionValueExclusive(QuestCriterion.StartWaveEarly_WithinSeconds, i, count, false);
                }
            }
            // Slot 30 holds every counted call, so it is sent again as the total under key -1; the
            // example sends (-1,2).
            if (earlyCallsCount[MaxWithin] > 0)
            {
                questUpdater.UpdateCriterionValueExclusive(QuestCriterion.StartWaveEarly_WithinSeconds, -1, earlyCallsCount[MaxWithin], false);
            }
            ResetCounter();
        }

        private void ResetCounter()
        {
            for (int i = 0; i <= MaxWithin; i++)
            {
                earlyCallsCount[i] = 0;
            }
        }
    }
}
