// Stand-in for TabTale.GameView (publisher SDK): the strange View base; once injected: OnRegister, AddListeners; on destroy: RemoveListeners, OnUnRegister.
using strange.extensions.mediation.impl;

namespace TabTale
{
    public class GameView : View
    {
        bool m_Registered;

        protected override void Awake()
        {
            base.Awake();
            Register();
        }

        protected override void Start()
        {
            base.Start();
            Register();
        }

        protected override void OnDestroy()
        {
            if (m_Registered)
            {
                m_Registered = false;
                RemoveListeners();
                OnUnRegister();
            }
            base.OnDestroy();
        }

        void Register()
        {
            if (!registeredWithContext || m_Registered)
                return;
            m_Registered = true;
            OnRegister();
            AddListeners();
        }

        protected virtual void OnRegister()
        {
        }

        protected virtual void OnUnRegister()
        {
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void RemoveListeners()
        {
        }
    }

    public enum IModalMaskType
    {
        Masked,
        NonMasked,
    }
}
