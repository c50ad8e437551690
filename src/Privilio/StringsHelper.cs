namespace Privilio
{
    public static class StringsHelper
    {
        /// <summary>
        /// lire une liste de chaines séparées par des points-virgules
        /// </summary>
        /// <param name="value">les éléments séparés par ';'</param>
        /// <returns>le tableau de chaines (string[])</returns>
        public static object ConvertFromString(string value)
        {
            return value.Split(';');
        }
    }
}
