/*
 * Caches the Animator and Button on this object whenever it is enabled and resets its scale to
 * one; ClickBackFunc replays the DefaultBtn animation state.
 */
using UnityEngine;

//每次只播放一次动画
public class AutoCloseAnimator : MonoBehaviour {
    private Animator m_Anim;
    public UnityEngine.UI.Button m_Click;
    void OnEnable()
    {
        m_Anim = transform.GetComponent<Animator>();
        m_Click = transform.GetComponent<UnityEngine.UI.Button>();
        m_Anim.transform.localScale = Vector3.one;

    }
    private void ClickBackFunc()
    {
        m_Anim.Play("DefaultBtn");
    }
    
    // Update is called once per frame
    void Update () {
	
	}
}
