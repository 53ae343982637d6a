/*
 * Builds the gameplay state machine. Init attaches one component per game state to this
 * GameObject, gives each a back reference, and enters the pre-start state at once. UpdateState
 * then forwards each frame to whichever state is current, and does nothing before Init.
 */
using UnityEngine;

public class ScenePlayStateController : StateControllerFsm
{
    public ScenePlayController gamePlayController;

    public InGameState ingameState;
    public PreStartGameState preStartGameState;
    public PauseGameState pauseState;
    public ResumeGameState resumeState;
    public EndGameState endGameState;

    

   

    public override void Init()
    {
        preStartGameState = this.gameObject.AddComponent<PreStartGameState>();
        ingameState = this.gameObject.AddComponent<InGameState>();
        pauseState = this.gameObject.AddComponent<PauseGameState>();
        resumeState = this.gameObject.AddComponent<ResumeGameState>();
        endGameState = this.gameObject.AddComponent<EndGameState>();



        // Every state is initialized before preStartGameState.StartState runs, so all of them are
        // ready when the first state begins.
        preStartGameState.Init(this);
        ingameState.Init(this);
        pauseState.Init(this);
        resumeState.Init(this);
        endGameState.Init( this);

        


        currentState = preStartGameState;
        currentState.StartState();

        // Set last, so UpdateState never reaches a state machine that is only partly built.
        isInit = true;
    }

    

    public override void UpdateState()
    {
        if (isInit == false)
        {
            return;
        }
        currentState.UpdateState();
    }
}
