/*
 * Sets "QuestIntroduced" on activation; on deactivation it clears that flag and reports completion
 * at once, with no scene or transition.
 */
using UnityEngine;

public class QuestIntroScript : MatchingApplicationStateHandler
{
    protected override void OnActivate()
    {
        SetParameter("QuestIntroduced", true);
        base.OnActivate();
    }

    protected override void OnDeactivate()
    {
        SetParameter("QuestIntroduced", false);
        base.OnDeactivate();
        SetDeactivationComplete();
    }
}
