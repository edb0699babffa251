using UnityEngine;

public enum InGameState
{
    Play
}

public class InGameState_Script : MonoBehaviour
{
    // ScorerTimeHUD runs the clock in the Play state and shows the two scores.
    public InGameState state;
    public int score_local, score_visiting;
}
