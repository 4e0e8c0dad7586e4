/*
 * Button on the round-success screen; OnMouseDown acts according to the action field. Every button
 * sets "RoundSuccessComplete" on the ApplicationController found at Start. Replay first reselects
 * the last round, and map also sets "SelectRound".
 */
using UnityEngine;

public class RoundSuccessButtonhandler : PelnozoMonoBehaviour
{
    public enum BUTTON_TYPE {REPLAY, CONTINUE, MAP};

    private ApplicationController controller;

    public BUTTON_TYPE action;

    protected override void Start()
    {
        controller = (ApplicationController)FindObjectOfType(typeof(ApplicationController));
    }

    public void OnReplayRound()
    {
        MatchingGameController gameController = (MatchingGameController)GetGameController();
        // The last round is selected again before the state is marked complete, so whatever
        // follows sees the replayed round.
        gameController.SelectRound(gameController.GetLastRoundNumber());
        controller.SetBooleanToTrue("RoundSuccessComplete");
    }

    public void OnContinue()
    {
        controller.SetBooleanToTrue("RoundSuccessComplete");
    }

    public void OnRoundSelection()
    {
        controller.SetBooleanToTrue("SelectRound");
        controller.SetBooleanToTrue("RoundSuccessComplete");
    }

    public void OnMouseDown()
    {
        switch (action)
        {
            case BUTTON_TYPE.REPLAY:
                OnReplayRound();
                break;
            case BUTTON_TYPE.CONTINUE:
                OnContinue();
                break;
            case BUTTON_TYPE.MAP:
                OnRoundSelection();
                break;
        }
    }
}
