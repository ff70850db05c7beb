/*
 * Holds tutorial and control objects. Awake hides Up and publishes Instance, Click defers to
 * StartCutScene, and Reset shows the tutor, Up, horn and speed objects before starting the game.
 */
using UnityEngine;

public class Tumbler : MonoBehaviour
{
    public GameObject Speed;
    public GameObject Horn;
    public static Tumbler Instance;
    public GameObject Tutor;
	public GameObject Up;
    public GameObject CameraCanvas;

    void Awake()
    {
        Instance = this;
        Up.SetActive(false);
    }

    public void Click()
    {
        StartCutScene.Instance.CheckTumbler();
    }

    public void Reset()
    {
        Tutor.SetActive(true);
        Up.SetActive(true);
        Horn.SetActive(true);
        Speed.SetActive(true);
        EndGameNextButton.Instance.StartGame();
    }
}
