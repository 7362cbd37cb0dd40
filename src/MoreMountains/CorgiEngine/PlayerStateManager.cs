/*
 * Wraps a state machine of PlayerState values that starts in Standing. Every change goes through
 * ChangeState, which also copies the resulting state into debugState for inspection. Reset returns
 * to Standing.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PlayerStateManager
    {
        MMStateMachine<PlayerState> playerStateMachine;
        public PlayerState debugState;
        public PlayerStateManager(GameObject gameObject)
        {
            playerStateMachine = new MMStateMachine<PlayerState>(gameObject, true);
            ChangeState(PlayerState.Standing);
        }

        public MMStateMachine<PlayerState> GetStateMachine()
        {
            return playerStateMachine;
        }
        public void ChangeState(PlayerState newState)
        {

            playerStateMachine.ChangeState(newState);
            // Reads the state back from the machine rather than using newState, so the field shows
            // what the machine actually holds.
            debugState = playerStateMachine.CurrentState;
        }
        public void Reset()
        {
            ChangeState(PlayerState.Standing);
        }
    }
}
