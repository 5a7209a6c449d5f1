/*
 * Holds a static instance slot, the current play mode, a static running flag and grouped
 * references to the camera, UI, player and touch controllers.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public Mode mode = Mode.Normal;
    internal static bool isRunning = true;
    public GameObject handAnim;

    public enum Mode { Normal, Challenge, Season, NewYear }

    /// <summary>
    /// Serializable so the grouped component references can be assigned in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Components
    {
        public CameraController cameraController;
        public SimpleUIFrame.UIManager uiManager;
        public PlayerControllers playerController;
        public TouchController touchController;
    }

    public Components components;


    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

   
}
