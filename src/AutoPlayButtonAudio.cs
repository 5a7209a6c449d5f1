using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the "Button" sound effect on every click of the Button on the same GameObject.
/// </summary>
public class AutoPlayButtonAudio : MonoBehaviour
{
    Button m_Self;
    // Start is called before the first frame update
    void Start()
    {
        m_Self = GetComponent<Button>();
        // Needs a Button component on this GameObject; without one this line throws.
        m_Self.onClick.AddListener(PlayAudio);
    }

    void PlayAudio()
    {
        NewGameCtrl.Instance.AudioCtrl.PlaySFX("Button");
    } 
    // Update is called once per frame
    void Update()
    {
        
    }
}
