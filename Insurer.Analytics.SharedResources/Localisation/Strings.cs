/*
 * Every Strings instance returns one shared static StringLibrary through Library; the constructor
 * does nothing.
 */
namespace Insurer.Analytics.SharedResources.Localisation
{
    public class Strings
    {
        static StringLibrary _resources = new StringLibrary();
        public Strings()
        {
        }

        public StringLibrary Library
        {
            get
            {
                return _resources;
            }
        }
    }
}
