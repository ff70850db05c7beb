using UnityEngine;

/// <summary>
/// State of a round in the game scene: playing, paused, won or lost.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public enum NGameMenuState
    {
        InGame,
        Pause,
        Win,
        Loss
    }

    public static NGameMenu Instance;
    public NGameMenuState State;
    public bool winNow;

    void Awake()
    {
        Instance = this;
    }

    // Leaving the scene while paused must not freeze the next one.
    void OnDisable()
    {
        Time.timeScale = 1;
    }

    public void OnPauseButton_Click()
    {
        State = NGameMenuState.Pause;
        Time.timeScale = 0;
        EndGameNextButton.Instance.OnPause();
    }

    public void OnResumeButton_Click()
    {
        State = NGameMenuState.InGame;
        Time.timeScale = 1;
        EndGameNextButton.Instance.OnResume();
    }

    public void OnLost()
    {
        State = NGameMenuState.Loss;
        UICoinCounter.Instance.GameOver = true;
        UICoinCounter.Instance.finishGame = true;
    }
}
