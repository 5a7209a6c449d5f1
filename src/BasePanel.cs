using UnityEngine;

namespace SimpleUIFrame
{
    /// <summary>
    /// A panel that UIManager enters, pauses, resumes and exits.
    /// </summary>
    public class BasePanel : MonoBehaviour
    {
        protected int m_OrderInLayer;

        public virtual void OnEnter()
        {
            gameObject.SetActive(true);
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnExit()
        {
        }
    }
}
