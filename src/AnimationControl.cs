/*
 * Extension methods on Animator: one looks up a clip's length by name from the controller's clips,
 * and the other tests whether the layer 0 state has played through.
 */
using UnityEngine;

public static class AnimationControl {
    /// <summary>
    /// Returns 0 for a null animator, an empty name, a missing controller, no clips or no match;
    /// the first clip whose name matches wins.
    /// </summary>
    public static float GetClipLength(this Animator animator, string clip) {
        if (null == animator || string.IsNullOrEmpty(clip) || null == animator.runtimeAnimatorController) {
            return 0f;
        }
        RuntimeAnimatorController ac = animator.runtimeAnimatorController;
        AnimationClip[] tAnimationClips = ac.animationClips;
        if (null == tAnimationClips || tAnimationClips.Length <= 0) {
            return 0f;
        }
        AnimationClip tAnimationClip;
        for (int tCounter = 0, tLen = tAnimationClips.Length; tCounter < tLen; tCounter++) {
            tAnimationClip = ac.animationClips[tCounter];
            if (null != tAnimationClip && tAnimationClip.name == clip) {
                return tAnimationClip.length;
            }
        }
        return 0f;
    }

    public static bool PlayWasOver(this Animator animator) {
       if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
            return true;
        }
        return false;
    }
}
