using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// Starts the promo plug-in: reads the project's promo settings, then has MarketBridge fetch
    /// the promoted apps.
    /// </summary>
    public class PromoModule : MonoBehaviour
    {
        public static bool debug = false;
        public static PromoModule Instance;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            PrimarySettings.LoadProjectSettings();
            MarketBridge.Instance.EnqueItems(PrimarySettings.primary_set.ToArray(), 0, PrimarySettings.use_locale_override);
        }

        public string GetPublisher()
        {
            return PrimarySettings.default_acc;
        }
    }
}
