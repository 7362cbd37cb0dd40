// Stand-in for the I2 Localization asset (I2.Loc): the current language's name, and the event raised when it
// changes.
namespace I2.Loc
{
    public delegate void OnLocalizeCallback();

    public static class LocalizationManager
    {
        private static string currentLanguage = "";

        public static event OnLocalizeCallback OnLocalizeEvent;

        public static string CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }
            set
            {
                if (currentLanguage == value)
                {
                    return;
                }
                currentLanguage = value;
                OnLocalizeEvent?.Invoke();
            }
        }
    }
}
