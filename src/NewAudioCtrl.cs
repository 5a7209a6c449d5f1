/*
 * Plays named sound effects from a clip table built at Start, and keeps an on/off audio preference
 * under the OpenMusic key through CommonValue; EnableAudio and DisaleAudio switch both audio
 * sources and the stored value together, and PlaySFX does nothing while audio is off.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewAudioCtrl : MonoBehaviour
{

    public AudioSource BackAduio;
    public AudioSource EffectAudio;
    public AudioClip[] AudioClips;

    private bool m_Enable;

    Dictionary<string, AudioClip> m_AllClipDict = new Dictionary<string, AudioClip>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < AudioClips.Length; i++)
        {
            // Clips that share a name keep only the first, so later duplicates can never be
            // played.
            if (!m_AllClipDict.ContainsKey(AudioClips[i].name))
            {
                m_AllClipDict.Add(AudioClips[i].name, AudioClips[i]);
            }
        }

        // A missing key reads as 0, so effects stay silent until EnableAudio is called.
        m_Enable = CommonValue.GetInt("OpenMusic", 0) == 1 ? true : false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void EnableAudio()
    {
        m_Enable = true;
        CommonValue.SetIntValue("OpenMusic", 1);
        BackAduio.enabled = true;
        EffectAudio.enabled = true;
    }

    public void DisaleAudio()
    {
        m_Enable = false;
        CommonValue.SetIntValue("OpenMusic", 0);
        BackAduio.enabled = false;
        EffectAudio.enabled = false;
    }

    public void PlaySFX(string name)
    {
        if (!m_Enable)
            return;
        AudioClip clip = null;
        // An unknown name is ignored and leaves the current clip in place.
        if (m_AllClipDict.TryGetValue(name, out clip))
        {
            EffectAudio.clip = clip;
            EffectAudio.Play();
        }
    }
}
