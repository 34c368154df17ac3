// Stand-in for StrangeIoC's View (strange.extensions.mediation.impl): a MonoBehaviour injected by the running context in Awake (Start as a fallback).
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        public bool registeredWithContext { get; set; }

        protected virtual void Awake()
        {
            bubbleToContext();
        }

        protected virtual void Start()
        {
            bubbleToContext();
        }

        protected virtual void OnDestroy()
        {
            registeredWithContext = false;
        }

        void bubbleToContext()
        {
            if (registeredWithContext || InjectionBinder.Current == null)
                return;
            InjectionBinder.Current.Inject(this);
            registeredWithContext = true;
        }
    }
}
