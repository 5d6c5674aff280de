/*
 * Fixed values of the application: the Resources folder that holds its data assets (the
 * definitions and the player data manager).
 */
namespace GALDETRO.Core
{
    public static class ApplicationConstances
    {
        public const string ApplicationDataResourcePath = "ApplicationData";
    }
}
