// Stand-in for TabTale's rate-us service (publisher SDK): remembers in PlayerPrefs whether the rate prompt may show again.
using UnityEngine;

namespace TabTale
{
    public interface IRateUsService
    {
    }

    public class RateUsService : IRateUsService
    {
        const string NeverShowKey = "RateUsNeverShow";

        public bool NeverShow
        {
            get { return PlayerPrefs.GetInt(NeverShowKey, 0) == 1; }
            set
            {
                Debug.Log("RateUs: never show = " + value);
                PlayerPrefs.SetInt(NeverShowKey, value ? 1 : 0);
            }
        }
    }
}
